/*
 * Empty component deriving common_Controller; adds no members of its own.
 */
using UnityEngine;

public class archive_Controller_Skill : common_Controller {

}
