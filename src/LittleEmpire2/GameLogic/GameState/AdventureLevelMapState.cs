/*
 * Game state for the adventure level map. Enter clears the operation manager, finds the LevelNode
 * marked IsRootNode and makes it the LevelSelector's current node, and refreshes the head info. It
 * then creates a logic object for each LevelNode in the scene. First() throws if no root node
 * exists.
 */
using System.Linq;
using LBE.Data;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.Adventure;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.UI;
using UnityEngine;

namespace LittleEmpire2.GameLogic.GameState {
	public class AdventureLevelMapState : GameState {
		public AdventureLevelMapState(int id) : base(id) {
			
		}

		public override void Enter(GameStateParam param) {
			App.Game.LogicSceneMgr.OperationMgr = null;

			var rootNode = (from obj in GameObject.FindObjectsOfType<LevelNode>() 
			                let levelNode = obj.GetComponent<LevelNode>() 
			                where levelNode.IsRootNode select levelNode).First();

			GameObject.FindObjectOfType<LevelSelector>().CurrentNode = rootNode;

			GameObject.FindObjectOfType<HeadInfoWrapper> ().UpdateHeadInfo ();
			
			this.BindLevelNodes ();
		}

		private void BindLevelNodes(){
			foreach (var levelGo in from levelNode in GameObject.FindObjectsOfType<LevelNode>() select levelNode.gameObject) {
				LogicObjFactory.CreateLevelNode(levelGo);
			}
		}
	}
}
