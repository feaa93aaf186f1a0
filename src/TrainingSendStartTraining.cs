/*
 * An empty common_Controller subclass with no members of its own.
 */
using UnityEngine;

public class TrainingSendStartTraining : common_Controller {
}
