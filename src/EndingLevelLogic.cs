/// <summary>
/// Ending-scene level logic: after the base setup, pressing the QuitButton unlocks the next level,
/// marks this one complete and loads the next.
/// </summary>
public class EndingLevelLogic : LevelLogic
{
    protected override void Start()
    {
        base.Start();

        Button doneButton = UnityEngine.GameObject.Find("QuitButton").GetComponent<Button>();
        doneButton.OnButtonPressed += OnEndingDone;
    }

    private void OnEndingDone()
    {
        UnlockNextLevel();
        LevelComplete();
        LoadNextLevel();
    }
}
