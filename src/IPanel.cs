/*
 * Panels implement one activation method that takes a string-keyed dictionary of loosely typed
 * arguments.
 */
using System.Collections.Generic;

public interface IPanel {

	void SetActive(Dictionary<string, object> panelArgs);
}
