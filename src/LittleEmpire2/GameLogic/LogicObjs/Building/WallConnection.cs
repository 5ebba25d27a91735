/*
 * One side of a link between two ConnectionComp owners, whose render object is shown while linked
 * and hidden otherwise, with revert inverting both. AddConnection and RemoveConnection also update
 * the partner, and each side calls its comp's FireOnTested whenever it has a render object,
 * whether linking or unlinking.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.UI;

namespace LittleEmpire2.GameLogic.LogicObjs.Building
{
    class WallConnection
    {
        internal WallConnection target;
        private ConnectionComp comp;
        private GameObject renderGo;
        private bool revert;

        public WallConnection(ConnectionComp comp, bool revert)
        {
            this.comp = comp;
            this.revert = revert;
        }
        public void Initiate(GameObject renderGo, GameObject parent, Quaternion rotation)
        {
            const bool disEnable = false;
            this.renderGo = renderGo;
            // false XOR revert: hidden by default, shown when revert is set.
            renderGo.GetComponent<Renderer>().enabled = disEnable ^ revert;
            renderGo.transform.parent = parent.transform;
            renderGo.transform.localPosition = Vector3.zero;
            renderGo.transform.localScale = Vector3.one;
            if (rotation != Quaternion.identity)
            {
                renderGo.transform.rotation = rotation;
            }
        }

        public void AddConnection(WallConnection target)
        {
            const bool enable = true;
            // Guards the mutual call: A.AddConnection(B) sets A's target, then B.AddConnection(A)
            // calls A again, which now finds B already set and returns.
            if (this.target != target)
            {
                // Breaks any previous link on both ends before linking the new partner.
                RemoveConnection();

                this.target = target;
                target.AddConnection(this);

                if (renderGo != null)
                {
                    renderGo.GetComponent<Renderer>().enabled = enable ^ revert;
                    comp.FireOnTested();
                }
            }
        }

        public void RemoveConnection()
        {
            const bool disEnable = false;
            if (target != null)
            {
                // Clearing the partner's target first means its own RemoveConnection only resets
                // its renderer and does not call back into this one.
                target.target = null;
                target.RemoveConnection();
                target = null;
            }
            if (renderGo != null)
            {
                renderGo.GetComponent<Renderer>().enabled = disEnable ^ revert; 
                comp.FireOnTested();
            }
        }
    }
}
