/*
 * Handles pausing for a stage by reading the Start button of Rewired player 0. Outside the
 * Completed and Failed states, a press toggles pause through a coroutine. The coroutine shows or
 * hides both pause menus, sets the time scale and moves focus to a stored button. Public methods
 * for menu buttons reload the stage or load the main menu, restoring time first. In tutorial mode
 * the coroutine does nothing, so pausing there is left to other code.
 */
using Rewired;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TempBackToMenu : MonoBehaviour
{
    private Player player;
    public GameObject pauseMenu;
    public GameObject vspauseMenu;
    /// <summary>
    /// Not serialized, so it starts false on every play instead of keeping an inspector value.
    /// </summary>
    [System.NonSerialized]
    public bool pauseOn;
    public bool isTutorial;

    public EventSystem ES;
    public GameObject StoreSelected;
    public GameObject StoreSelectedVS;

    // Use this for initialization
    void Start()
    {
        player = ReInput.players.GetPlayer(0);

        // Clears focus so no button is highlighted before the menu opens.
        ES.SetSelectedGameObject(null);
    }

    // Update is called once per frame
    void Update()
    {
        if(player.GetButtonUp("Start") && GameManager.Instance.currentState != GameState.Completed && GameManager.Instance.currentState != GameState.Failed)
        {
            if (isTutorial)
            {
                // Pause skips tutorials, so here a Start press only resumes time.
                Time.timeScale = 1;
            }

            ShowPauseMenu();
        }

        // In a tutorial, a stopped clock is restarted once the focused object has been hidden.
        if (isTutorial && ES.currentSelectedGameObject != null && !ES.currentSelectedGameObject.activeInHierarchy && Time.timeScale == 0)
        {
            Time.timeScale = 1;
        }
    }

    public void BackToMenu()
    {
        // Reached from the pause menu at time scale 0, so time runs again in the loaded scene.
        Time.timeScale = 1;
        SceneManager.LoadScene("Scenes/MainMenu");
    }

    public void RestartStage()
    {
        Time.timeScale = 1;
        // Reloads the current stage by its scene name.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void ShowPauseMenu()
    {
        StartCoroutine( Pause());
    }

    IEnumerator Pause()
    {
        if (!isTutorial)
        {
            if (!pauseOn)
            {
                pauseMenu.SetActive(true);
                vspauseMenu.SetActive(true);
                // A saved Versus value of 0 focuses StoreSelected; any other value focuses
                // StoreSelectedVS.
                if (SaveManager.Get("Versus", 0) == 0)
                {
                    UpdateButton(StoreSelected);
                }
                else
                {
                    UpdateButton(StoreSelectedVS);
                }

                // Versus play in the map editor overrides the saved choice.
                if(MapEditor.Versus && MapEditor.EditMode == "Play")
                {
                    UpdateButton(StoreSelectedVS);
                }
                Time.timeScale = 0;
                // pauseOn flips on the next frame. The coroutine still resumes while timeScale is
                // 0, because frames keep running.
                yield return null;
                pauseOn = true;
            }
            else
            {
                pauseMenu.SetActive(false);
                vspauseMenu.SetActive(false);
                Time.timeScale = 1;
                ES.SetSelectedGameObject(null);
                yield return null;
                pauseOn = false;
            }
        }
    }

    public void UpdateButton(GameObject nextButton)
    {
        // Disabling and re-enabling the Button clears the old button's highlight before focus
        // moves. The selected object must carry a Button, or GetComponent returns null and the
        // call throws.
        if (ES.currentSelectedGameObject != null)
        {
            ES.currentSelectedGameObject.GetComponent<Button>().enabled = false;
            ES.currentSelectedGameObject.GetComponent<Button>().enabled = true;
        }
        ES.SetSelectedGameObject(nextButton);
    }

    /// <summary>
    /// Flips tutorial mode.
    /// </summary>
    public void UpdateTutInfo()
    {
        if(isTutorial)
        {
            isTutorial = false;
        }
        else
        {
            isTutorial = true;
        }
    }
}
