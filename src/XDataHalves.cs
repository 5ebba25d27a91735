/*
 * Unity components for the alliance adventure canvas and its island and level buttons, board
 * pieces, look and move points, a UI rotator and a loading screen. Each Awake registers the
 * GameObject with the CodeUpdateManager singleton under its runtime class name, and each Start
 * does nothing. Otherwise they only hold references or settings assigned in the inspector.
 */
using System;



using ProtoBuf;

using ProtoBuf.Meta;

using ProtoBuf.Serializers;

using UnityEngine;



public class XDataAllianceAdventureCanvas : MonoBehaviour

{

  public XDataAllianceAdventureIslandButton IslandButton;

  public XDataAllianceAdventureLevelButton LevelButton;

  public Transform IslandButtonParent;

  public Transform LevelButtonParent;

  public Camera uiCamera;


  void Awake()

  {

            SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);

  }


  void Start()

  {


  }

}



public class XDataAllianceAdventureIslandButton : MonoBehaviour

{

  public UILabel TitleLabel;

  public GameObject LockObj;


  void Awake()

  {

            SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);

  }


  void Start()

  {


  }

}



public class XDataAllianceAdventureLevelButton : MonoBehaviour

{

  public UILabel LevelTitle;

  public GameObject CurrentLevelObj;

  public UISprite Background;


  void Awake()

  {

            SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);

  }


  void Start()

  {


  }

}



public class XDataGameBoardPiece : MonoBehaviour

{

  void Awake()

  {

            SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);

  }


  void Start()

  {


  }

}



public class XDataLookPoint : MonoBehaviour

{

  void Awake()

  {

            SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);

  }


  void Start()

  {


  }

}



public class XDataMovePoint : MonoBehaviour

{

  void Awake()

  {

            SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);

  }


  void Start()

  {


  }

}



public class XDataUIRotater : MonoBehaviour

{

  /// <summary>
  /// Axis defaults to Vector3.forward, which is (0, 0, 1), and Speed defaults to 100. These
  /// initializers apply when the component is created, and values saved with the scene or prefab
  /// replace them.
  /// </summary>
  public Vector3 Axis = Vector3.forward;

  public float Speed = 100f;


  void Awake()

  {

            SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);

  }


  void Start()

  {


  }

}



public class XDataloadingController : MonoBehaviour

{

  public GameObject Sprite;

  public GameObject Progress;


  void Awake()

  {

            SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);

  }


  void Start()

  {


  }

}
