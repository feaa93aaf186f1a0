using System.Text;

namespace OtoMidi {
// A variable-length meta event holding text (UTF-8, plain ASCII in most files)
public abstract class MidiVariableLengthTextMetaEvent : MidiVariableLengthMetaEvent {
	public string Text { get { return Encoding.UTF8.GetString(Data); } }

	protected override string _dataAsString { get { return " text=\"" + Text + "\""; } }
}
}
