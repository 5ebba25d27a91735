/*
 * A single instance with a private constructor holds two static routines for linking and unlinking
 * a pair of LevelNodes. Each routine changes both nodes' ConnectedNodes lists and creates or
 * destroys the LevelEdge objects between them.
 */
using UnityEngine;
using LittleEmpire2.Base.Algorithms;

namespace LittleEmpire2.GameLogic.Adventure
{
	using Object = UnityEngine.Object;

	/// <summary>
	/// Helper class to generate level connection and path between level nodes.
	/// </summary>
	public class LevelPathHelper
	{
		private delegate void NodeOperation(LevelNode node0, LevelNode node1);

		private LevelPathHelper()
		{

		}

		/// <summary>
		/// Created eagerly when the class is first used.
		/// </summary>
		private static LevelPathHelper instance = new LevelPathHelper();

		public static LevelPathHelper Instance
		{
			get
			{
				return instance;
			}
		}

		/// <summary>
		/// The Contains checks keep each list free of duplicates, but every call creates a new
		/// edge. The edge goes under "UI Root/Map" when that object exists, otherwise under node0's
		/// parent. Its control points sit on the straight line at one and two thirds: nodes at x 0
		/// and x 90 give 30 and 60.
		/// </summary>
		private static void Connect(LevelNode node0, LevelNode node1)
		{
			if (!node0.ConnectedNodes.Contains(node1))
			{
				node0.ConnectedNodes.Add(node1);
			}

			if (!node1.ConnectedNodes.Contains(node0))
			{
				node1.ConnectedNodes.Add(node0);
			}

			GameObject rs = Resources.Load<GameObject>("Adventure/LevelEdge");
			GameObject edgeObject = (GameObject)Object.Instantiate(rs, Vector3.zero, Quaternion.identity);

			LevelEdge edge = edgeObject.GetComponent<LevelEdge>();

			GameObject rootUiMapObj = GameObject.Find("UI Root/Map");
			if (rootUiMapObj != null)
				edgeObject.transform.parent = rootUiMapObj.transform;
			else
				edgeObject.transform.parent = node0.transform.parent.gameObject.transform;

			// Hook 2 nodes with the edge.
			edge.SetConnection(node0, node1);

			// Adjust control points.
			edge.controlPoint0.transform.position = Vector3.Lerp(node0.transform.position, node1.transform.position, 1f / 3f);
			edge.controlPoint1.transform.position = Vector3.Lerp(node0.transform.position, node1.transform.position, 2f / 3f);
		}

		/// <summary>
		/// Unlinks both directions and destroys every edge that IsConnected reports for this pair.
		/// </summary>
		private static void Disconnect(LevelNode node0, LevelNode node1)
		{
			node0.ConnectedNodes.Remove(node1);
			node1.ConnectedNodes.Remove(node0);

			// Remove edges connecting to these two nodes.
			System.Collections.Generic.List<GameObject> removingEdges = new System.Collections.Generic.List<GameObject>();
			foreach (LevelEdge edge in Object.FindObjectsOfType<LevelEdge>())
			{
				if (edge.IsConnected(node0, node1))
				{
					removingEdges.Add(edge.gameObject);
				}
			}

			foreach (GameObject edgeObj in removingEdges)
			{
				Object.Destroy(edgeObj);
			}
		}
	}
}
