/*
 * Drives the attached camera along a baked animation. Play instantiates an animated prefab, picks
 * out its eye and "Target" transforms, and plays its "Take 001" clip once. Each Update copies the
 * eye position onto the camera and aims it at the target. When the clip stops, Update calls the
 * finish callback and removes this component, whose OnDestroy then destroys the prefab instance.
 */
using LittleEmpire2;
using UnityEngine;

namespace Assets.Scripts.GameLogic.Camera
{
    class CameraAnimation : MonoBehaviour
    {
        public delegate void OnFinished();
        private OnFinished onFinished;

        private GameObject go;
        private Animation ani;
        private Transform position;
        private Transform target;

        void OnDestroy()
        {
            if (go != null)
            {
                Destroy(go);
                go = null;
            }
        }

        public void Play(string resName, OnFinished onFinished, float speed = 1)
        {
            this.onFinished = onFinished;

            Object clip = App.ResourceMgr.LoadRes(resName);
            go = Instantiate(clip) as GameObject;
            ani = go.GetComponent<Animation>();

            var ts = go.GetComponentsInChildren<Transform>();
            foreach (var t in ts)
            {
                // Every transform whose name holds "Target" sets target and every other one sets
                // position, so for each role the last match in hierarchy order wins.
                if (t.name.Contains("Target"))
                {
                    target = t;
                }
                else
                {
                    position = t;
                }
            }

            ani.wrapMode = WrapMode.Once;
            ani["Take 001"].speed = speed;
            ani.Play("Take 001");
        }

        void Update()
        {
            if (go != null)
            {
                GetComponent<UnityEngine.Camera>().transform.position = position.position;
                GetComponent<UnityEngine.Camera>().transform.LookAt(target);

                if (!ani.isPlaying)
                {
                    if (onFinished != null)
                        onFinished();
                    // Removing only this component triggers OnDestroy, which destroys the
                    // instantiated prefab; the camera object itself stays.
                    Destroy(this);
                }
            }
        }
    }
}
