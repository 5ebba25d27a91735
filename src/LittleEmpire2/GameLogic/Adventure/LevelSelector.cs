/*
 * Moves a marker between LevelNodes along LevelEdge curves. MoveTo asks NodePathFinder for a route
 * and queues the nodes still to reach. Each frame, Update advances the edge parameter inter toward
 * the next queued node, where 0 is the edge's NodeMin end and 1 is its NodeMax end. When the
 * marker comes within Eps of that node it snaps there, makes it CurrentNode and picks the next
 * edge. MoveToImmediately clears the route and jumps straight to a node.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using LittleEmpire2.Base.Algorithms;

namespace LittleEmpire2.GameLogic.Adventure
{
	public class LevelSelector : MonoBehaviour
	{
		/// <summary>
		/// Change of inter per second, so a whole edge takes about 1 / 1.5 ≈ 0.67 s.
		/// </summary>
		private const float MoveSpeed = 1.5f;
		private const float Eps = 0.1f;

		private Queue<LevelNode> nodePath = new Queue<LevelNode>();
		private LevelNode fromNode;
		private LevelEdge currentEdge;

		private float inter = 0f;
		private float direction = 1f;

		/// <summary>
		/// Keeps the marker's own z. The new node is marked selected only when no route is pending,
		/// so nodes passed on the way are not highlighted.
		/// </summary>
		public LevelNode CurrentNode
		{
			get
			{
				return fromNode;
			}
			set
			{
				if (fromNode != null)
				{
					fromNode.Selected = false;
				}

				fromNode = value;
				transform.position = new Vector3(fromNode.transform.position.x, fromNode.transform.position.y, transform.position.z);

				if (nodePath.Count == 0)
				{
					fromNode.Selected = true;
				}
			}
		}

		/// <summary>
		/// When no node is current, the marker starts on the first LevelNode found with IsRootNode
		/// set. Any queued route is dropped.
		/// </summary>
		private void OnEnable()
		{
			Logger.Log("Level selector enabled.");
			if (CurrentNode == null)
			{
				LevelNode node = null;
				System.Collections.Generic.List<LevelNode> levelNodes = System.Linq.Enumerable.ToList<LevelNode>(System.Linq.Enumerable.Select<LevelNode, LevelNode>(Object.FindObjectsOfType<LevelNode>(), (obj) => obj.GetComponent<LevelNode>()));
				if (node == null)
				{
					node = System.Linq.Enumerable.First<LevelNode>(System.Linq.Enumerable.Select<LevelNode, LevelNode>(System.Linq.Enumerable.Where<LevelNode>(Object.FindObjectsOfType<LevelNode>(), (obj) => obj.GetComponent<LevelNode>().IsRootNode), (obj) => obj.GetComponent<LevelNode>()));
				}
				CurrentNode = node;
			}

			transform.position = new Vector3(CurrentNode.transform.position.x, CurrentNode.transform.position.y, transform.position.z);
			nodePath.Clear();
			// For some reasons, if CurrentNode assignment is done in one frame, the selected seems invalid.
			// Do it again after a frame.
			StartCoroutine(SetCurrentNodeSelected());
			currentEdge = null;
		}

		/// <summary>
		/// Waits one frame and then applies Selected again.
		/// </summary>
		private System.Collections.IEnumerator SetCurrentNodeSelected()
		{
			yield return null;
			CurrentNode.Selected = true;
		}

		/// <summary>
		/// Nothing moves while the queue is empty. On arrival, the direction is chosen from which
		/// end of the next edge the node sits on. While travelling, inter changes by deltaTime ×
		/// 1.5 × direction each frame, for example 0.03 per frame at 0.02 s.
		/// </summary>
		private void Update()
		{
			if (nodePath.Count > 0)
			{
				if (CloseEnoughToNextNode())
				{
					transform.position = new Vector3(nodePath.Peek().transform.position.x, nodePath.Peek().transform.position.y, transform.position.z);
					CurrentNode = nodePath.Dequeue();
					if (nodePath.Count > 0)
					{
						currentEdge = LookForEdge(CurrentNode, nodePath.Peek());
						if (CurrentNode == currentEdge.NodeMin)
						{
							inter = 0f;
							direction = 1f;
						}
						else
						{
							inter = 1f;
							direction = -1f;
						}
					}
					else
					{
						currentEdge = null;
						inter = 0f;
					}
				}
				else
				{
					if (currentEdge != null)
					{
						Vector3 pos = currentEdge.Interpolate(inter += Time.deltaTime * MoveSpeed * direction);
						transform.position = new Vector3(pos.x, pos.y, transform.position.z);
					}
				}
			}
		}

		/// <summary>
		/// Scans every edge in the scene and returns the last match, or null when no edge joins the
		/// two nodes.
		/// </summary>
		private LevelEdge LookForEdge(LevelNode node0, LevelNode node1)
		{
			LevelEdge[] edges = Object.FindObjectsOfType<LevelEdge>();
			LevelEdge edge = null;

			foreach (LevelEdge e in edges)
			{
				if (e.IsConnected(node0, node1))
				{
					edge = e;
				}
			}

			return edge;
		}

		private bool CloseEnoughToNextNode()
		{
			if (nodePath.Count > 0)
			{
				// Only x and y are compared; z is copied from the target.
				Vector3 currPos = new Vector3(transform.position.x, transform.position.y, nodePath.Peek().transform.position.z);
				Vector3 fromPos = nodePath.Peek().transform.position;
				return (currPos - fromPos).magnitude < Eps;
			}
			return false;
		}

		/// <summary>
		/// Logs the instance IDs along the path, joined by " - ".
		/// </summary>
		private void DumpPath(LinkedNode<INode> path)
		{
			StringBuilder  sb = new StringBuilder("Found Path: ");
			if (path != null)
			{
				sb.Append(((LevelNode)path.Value).GetInstanceID());
				path = path.Next;
			}
			for (; path != null; path = path.Next)
			{
				sb.Append(" - ").Append(((LevelNode)path.Value).GetInstanceID());
			}
			Logger.Log(sb);
		}

		/// <summary>
		/// The queue is cleared before CurrentNode is assigned so that the setter marks the node
		/// selected.
		/// </summary>
		public void MoveToImmediately(LevelNode node)
		{
			if (CurrentNode != node)
			{
				if (CurrentNode != null)
				{
					CurrentNode.Selected = false;
				}
			}
			nodePath.Clear();
			currentEdge = null;
			inter = 0f;
			CurrentNode = node;
		}

		/// <summary>
		/// Re-plans from the node most recently left. At rest, the path's first entry is the
		/// current node and is skipped.
		/// </summary>
		public void MoveTo(LevelNode node)
		{
			if (CurrentNode != node)
			{
				if (CurrentNode != null)
				{
					CurrentNode.Selected = false;
				}
			}

			LinkedNode<INode> path = NodePathFinder.FindPath(CurrentNode, node);

			DumpPath(path);

			Logger.Log("Current Node: " + CurrentNode.GetInstanceID());

			// When true, inter and currentEdge are kept so the marker continues from where it is
			// on the edge.
			bool pathAdjusted = false;
			if (currentEdge == null)
			{
				path = path.Next;
			}
			else
			{
				// Mid-edge cases: if the route's second node is the one already ahead, the current
				// node is dropped and motion carries on. Otherwise direction is reversed toward
				// the current node, which stays first in the queue. Reversing means moving toward
				// inter 0 when the current node is NodeMin.
				if (path.Next == null)
				{
					// After path adjustments, someone wants to go to current node anyway...
					if (((LevelNode)path.Value) == CurrentNode)
					{
						direction = (CurrentNode == currentEdge.NodeMin) ? -1f : 1f;
						pathAdjusted = true;
					}
				}
				else
				{
					if (((LevelNode)path.Value) == CurrentNode)
					{
						if (nodePath.Count > 0 && ((LevelNode)path.Next.Value) == nodePath.Peek())
						{
							path = path.Next;
						}
						else
						{
							direction = (CurrentNode == currentEdge.NodeMin) ? -1f : 1f;
						}
						pathAdjusted = true;
					}
				}
			}

			nodePath.Clear();
			for (; path != null; path = path.Next)
			{
				nodePath.Enqueue((LevelNode)path.Value);
			}

			// A fresh start from a node: inter is set to the current node's end of the edge.
			if (!pathAdjusted && nodePath.Count > 0)
			{
				currentEdge = LookForEdge(CurrentNode, nodePath.Peek());
				if (currentEdge != null)
				{
					if (CurrentNode == currentEdge.NodeMin)
					{
						inter = 0f;
						direction = 1f;
					}
					else
					{
						inter = 1f;
						direction = -1f;
					}
				}
			}

			Logger.Log("Direction: " + direction + ", inter = " + inter + ", current edge: " + (currentEdge == null ? "null" : currentEdge.NodeMin + " - " + currentEdge.NodeMax));
		}
	}
}
