/*
 * Game-over menu that copies the gold and boost counts from the HUD's text and shows the level
 * number. Restart closes the menu and restarts the race logic, and the menu button loads the
 * frontend.
 */
using UnityEngine;

public class GameOverMenu : Menu
{
    public TextMesh scoreText;
    public TextMesh boostText;
    public TextMesh levelNameText;
    public Button restartButton;
    public Button menuButton;
    public GameObject levelLoaderPrefab;

    private void Start()
    {
        restartButton.OnButtonPressed += OnRestartPressed;
        menuButton.OnButtonPressed += OnMenuPressed;

        boostText.text = logic.hud.boostText.text;
        scoreText.text = logic.hud.goldText.text;
        levelNameText.text = LevelNameText.ToString(logic.LevelId);
    }

    private void OnRestartPressed()
    {
        DisableInteraction();
        CloseMenu();
        logic.Restart();
    }

    private void OnMenuPressed()
    {
        DisableInteraction();
        LevelLoader.LoadFrontend(levelLoaderPrefab);
    }

    public override void CloseMenu()
    {
        BroadcastMessage("OnTransitionOut", SendMessageOptions.DontRequireReceiver);
        // Waiting one second before destroying gives the objects that receive OnTransitionOut time
        // to play before the menu is removed.
        Destroy(gameObject, 1.0f);
    }
}
