/*
 * Declares an enum whose two values, NODE and TANGENT, select an orientation mode.
 */
using UnityEngine;

namespace alvofen
{
	public enum eOrientationMode
	{
		NODE,
		TANGENT
	}
}
