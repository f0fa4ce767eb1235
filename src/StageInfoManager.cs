using UnityEngine;

public class StageInfoManager : MonoBehaviour {

	public static StageInfoManager Instance;

	public int floorNum;
	public int clearFloorNum;
	public int godListNum;
	public int godLevelNum;

	void Awake ()
	{
		if(Instance) // 이 오브젝트가 존재하면 자신을 파괴
		{
			DestroyImmediate(gameObject);
		}
		else // 어디서든 렉 없이 접근할 수 있도록 한다.
		{
			Instance = this;
			DontDestroyOnLoad(gameObject);
		}
	}

	// Use this for initialization
	void Start () 
	{
		DungeonStageNumLoad ();
	}

	public void DungeonStageNumLoad()
	{
		clearFloorNum = StatController.instance.GetPrefsInt ("ClearDungeonStage");
	}

	// Update is called once per frame
	void Update () 
	{

	}
}
