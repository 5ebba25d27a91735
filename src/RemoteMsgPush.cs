/*
 * Component holding one private flag, tokenSent, which starts false.
 */
using UnityEngine;
using LittleEmpire2;

public class RemoteMsgPush : MonoBehaviour
{
    private bool tokenSent = false;
}
