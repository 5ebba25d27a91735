/*
 * Holds a mesh asset and a texture asset, and IsReady is true only once both have been assigned.
 */
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI.FrameAssistantScript {
    public class ResourcePieces {
        public Object MeshRes;
        public Object TextureRes;
        public bool IsReady {
            get {
                return MeshRes != null && TextureRes != null;
            }
        }
    }
}
