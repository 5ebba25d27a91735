using UnityEngine;

namespace LittleEmpire2.GameLogic.Adventure
{
	/// <summary>
	/// The road between two level nodes on the adventure map: a cubic Bezier curve from one node
	/// through the two control points to the other. NodeMin is the end with the lower level id;
	/// Interpolate runs from it at 0 to NodeMax at 1.
	/// </summary>
	public class LevelEdge : MonoBehaviour
	{
		/// <summary>
		/// The control point on the side of the first node given to SetConnection.
		/// </summary>
		public ControlPoint.ControlPoint controlPoint0;

		/// <summary>
		/// The control point on the side of the second node.
		/// </summary>
		public ControlPoint.ControlPoint controlPoint1;

		private LevelNode node0;
		private LevelNode node1;

		public LevelNode NodeMin
		{
			get { return IsNode0Min ? node0 : node1; }
		}

		public LevelNode NodeMax
		{
			get { return IsNode0Min ? node1 : node0; }
		}

		private bool IsNode0Min
		{
			get { return node1 == null || (node0 != null && node0.LevelGID <= node1.LevelGID); }
		}

		public void SetConnection(LevelNode node0, LevelNode node1)
		{
			this.node0 = node0;
			this.node1 = node1;
		}

		public bool IsConnected(LevelNode node)
		{
			return node != null && (node == node0 || node == node1);
		}

		public bool IsConnected(LevelNode nodeA, LevelNode nodeB)
		{
			return (nodeA == node0 && nodeB == node1) || (nodeA == node1 && nodeB == node0);
		}

		public Vector3 Interpolate(float t)
		{
			t = Mathf.Clamp01(t);
			Vector3 p0 = node0.transform.position;
			Vector3 p1 = controlPoint0.transform.position;
			Vector3 p2 = controlPoint1.transform.position;
			Vector3 p3 = node1.transform.position;
			if (!IsNode0Min)
			{
				// Walked from node1 to node0.
				t = 1f - t;
			}
			float u = 1f - t;
			return u * u * u * p0 + 3f * u * u * t * p1 + 3f * u * t * t * p2 + t * t * t * p3;
		}
	}
}
