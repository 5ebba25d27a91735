/*
 * Holds a button object and title, two description and button-text labels, and on Awake registers
 * the GameObject with CodeUpdateManager by class name.
 */
using UnityEngine;

public class XDataPhoneChargeActicityItem : MonoBehaviour
{
    public GameObject FunButton;
    public UILabel Title;
    public UILabel FirstDesc;
    public UILabel SecondDesc;
    public UILabel ButtonText;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(base.GetType().Name, base.gameObject);
    }

    private void Start()
    {
    }
}
