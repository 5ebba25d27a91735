/*
 * Drag-related component whose start, update, click and drag callbacks do nothing; only the
 * drag-end callback acts, clearing the private Draging flag.
 */
using UnityEngine;

using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.Base;
using LittleEmpire2.GameLogic.UI;
using rpc;
using view;
using LittleEmpire2.GameLogic.LogicObjs;
using userconfigs;
using LittleEmpire2.GameLogic.UI.LogicFrame;

public class HeroToBattleModel : MonoBehaviour
{
    bool Draging;

    void Start()
    {

    }

    void Update()
    {
    }

    void OnClick()
    {
    }

    void OnDrag(Vector2 delta)
    {
        DragHeroToBattleMsg msg;
    }


    void OnDragEnd()
    {
        Draging = false;
    }
}
