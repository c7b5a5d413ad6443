/*
 * A component with no members; attaching it to an object does nothing.
 */
using UnityEngine;

public class SendButtonsEvents : MonoBehaviour {


}
