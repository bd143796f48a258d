// Stand-in for Control Freak's CFInput: its on-screen controls are not drawn, so keys come from the
// engine stand-in's Input.
using UnityEngine;

public static class CFInput
{
	public static bool GetKey(KeyCode key) => Input.GetKey(key);
}
