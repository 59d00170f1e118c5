/*
 * Sets up a level select page once in Start. It reads progress from SaveManager and clamps the
 * unlocked count. It then makes the buttons for unlocked stages interactable, along with the
 * next-page button once the page is complete. Finally it writes glaive unlock flags from progress
 * summed over three saved counts, and grants an achievement when flags 1 to 8 are all set.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UnlockedLevelsManager : MonoBehaviour {

    public int unlockedStages;
    public int unlockedStagesPaddle;
    public string unlockStagesName = "unlockedStages";
    public int levelsNoForButtons;
    public GameObject[] stageButtons;
    public int startStageNumber;
    public int maxStageNumber;
    public GameObject nextButton;
    public int allLevelNum;

	// Use this for initialization
	void Start () {
        unlockedStages = SaveManager.Get<int>(unlockStagesName);
        // The plain "unlockedStages" key is always added, whatever unlockStagesName holds.
        unlockedStagesPaddle = SaveManager.Get<int>("unlockedStagesWinter") + SaveManager.Get<int>("unlockedStages") +
                                SaveManager.Get<int>("unlockedStagesNeon");

        // Clamps to 1..allLevelNum: a saved 0 becomes 1, and a saved 40 with allLevelNum 30
        // becomes 30.
        if (unlockedStages > allLevelNum)
        {
            unlockedStages = allLevelNum;
        }
        else if(unlockedStages <= 1)
        {
            unlockedStages = 1;
        }

        // The array is indexed by stage number, so levelsNoForButtons must exceed the highest
        // index the loop reaches.
        stageButtons = new GameObject[levelsNoForButtons];
        CheckNextButton();
        FindAllStageButtons();
        UnlockGlaive();
    }
	
	// Update is called once per frame
	void Update () {
        if(Input.GetKey(KeyCode.M))
        {
        }
	}

    private void FindAllStageButtons()
    {
        // Runs from startStageNumber to the smaller of unlockedStages and maxStageNumber,
        // inclusive. For example, start 11, max 20 and unlocked 14 enable Level11 to Level14.
        for (int i = startStageNumber; i < unlockedStages+1 && i < maxStageNumber+1; ++i)
        {
            // Buttons are found by the name "Level" plus the number; a missing object is skipped.
            stageButtons[i] = GameObject.Find("Level"+i);
            if (i < unlockedStages+1 && stageButtons[i] != null)
            {
                stageButtons[i].GetComponent<Button>().interactable = true;
            }
        }
    }

    public void CheckNextButton()
    {
        // The next page opens once the unlocked count reaches this page's last stage.
        if(unlockedStages >= maxStageNumber && nextButton != null)
        {
            nextButton.GetComponent<Button>().interactable = true;
        }
    }

    void UnlockGlaive()
    {
        // Thresholds are strict, so a total of 60 sets flags 3 and 4. Flags are only ever set
        // here, never cleared.
        if(unlockedStagesPaddle >25)
        {
            SaveManager.Set<int>("UnlockedGlaive3", 1);
        }
        if(unlockedStagesPaddle >50)
        {
            SaveManager.Set<int>("UnlockedGlaive4", 1);
        }
        if(unlockedStagesPaddle > 75)
        {
            SaveManager.Set<int>("UnlockedGlaive5", 1);
        }
        if(unlockedStagesPaddle >100)
        {
            SaveManager.Set<int>("UnlockedGlaive6", 1);
        }
        if(unlockedStagesPaddle > 125)
        {
            SaveManager.Set<int>("UnlockedGlaive7", 1);
        }


        // Stops at the first unset flag. Flags 1, 2 and 8 come from elsewhere, and once all are
        // set the achievement is requested on every Start.
        for (int i = 1; i < 9; i++)
        {
            if(SaveManager.Get<int>("UnlockedGlaive" + i) == 0)
            {
                return;
            }
            if (i == 8)
            {
                AchievementsManager.Instance.UnlockAchievement(ref AchievementsManager.Instance.AllColorGlaive);
                AchievementsManager.Instance.UnlockAchievementSteam("AllColorGlaive");
            }
        }
    }
}
