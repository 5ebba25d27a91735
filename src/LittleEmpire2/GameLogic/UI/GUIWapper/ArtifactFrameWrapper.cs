/*
 * MonoBehaviour in the GUI wrapper namespace, declaring no members of its own.
 */
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI.GUIWapper
{
	public class ArtifactFrameWrapper : MonoBehaviour 
	{
	}
}
