// Stands in for NGUI's button message here: a plain stand-in that holds the object a click would
// send its message to; nothing is clicked.
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
}
