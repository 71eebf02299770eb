// Stands in for NGUI's label here: a plain stand-in that holds the text and draws nothing.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}
