using OSNet;
using UnityEngine;
using UnityEngine.UI;
using Howin;

public class TaskItem: MonoBehaviour {

	public Image icon;
	public GameObject finishImg;
	public GameObject rewardIcon;
	public Text descText;
	public Text processText;
	public void Init(UDataTaskConfig data)
	{
		print("init dataId: " + data.id);
		ImageUtil.SetSprite(icon, data.itemIcon);
		descText.text = DataManagerTask.GetTarget(data);
		// Displayed as current/goal, e.g. "3/10"; the finish mark depends only on isFinish.
		processText.text = DataManager.getCount(data) + "/" + DataManagerTask.GetGoalCount(data);
		if ( DataManagerTask.isFinish(data))
		{
			finishImg.SetActive(true);
		}
		else
		{
			finishImg.SetActive(false);
		}
	}

}
