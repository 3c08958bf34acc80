/*
 * Shows one menu at a time in response to race logic events: game over, level complete and pause
 * each create their prefab under this object. ShowMenu closes any open menu before creating the
 * new one, then gives it the player settings and the race logic.
 */
using UnityEngine;

public class IngameMenuControl : MonoBehaviour
{
    public RaceLogic logic;
    public GameObject gameOverMenu;
    public GameObject levelCompleteMenu;
    public GameObject pauseMenu;

    private Menu instantiatedMenu;

    private void Start()
    {
        logic.OnGameOver += OnGameOver;
        logic.OnLevelComplete += OnLevelComplete;
        logic.OnPause += OnLogicPause;
    }

    private void OnGameOver()
    {
        ShowMenu(gameOverMenu);
    }

    private void ShowMenu(GameObject menuPrefab)
    {
        if (instantiatedMenu != null)
        {
            // The old menu closes itself, which may be delayed. The reference is dropped right
            // away, so a new menu can appear while the old one is still fading.
            instantiatedMenu.CloseMenu();
            instantiatedMenu = null;
        }

        GameObject instance = Instantiate(menuPrefab) as GameObject;
        instance.transform.parent = transform;

        // Each menu prefab must carry a Menu component for the setup calls that follow.
        instantiatedMenu = instance.GetComponent<Menu>();
        instantiatedMenu.SetPlayerSettings(logic.playerSettings);
        instantiatedMenu.SetRaceLogic(logic);
    }

    private void OnLevelComplete()
    {
        ShowMenu(levelCompleteMenu);
    }

    private void OnLogicPause()
    {
        ShowMenu(pauseMenu);
    }
}
