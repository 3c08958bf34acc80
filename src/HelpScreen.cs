/*
 * Help menu that closes itself and resumes the race logic when its gallery finishes. Closing
 * destroys it after 0.1 seconds.
 */
using UnityEngine;

public class HelpScreen : Menu
{
    public Gallery gallery;

    private void Start()
    {
        gallery.OnGalleryComplete += OnComplete;
    }

    private void OnComplete()
    {
        CloseMenu();
        logic.Resume();
    }

    public override void CloseMenu()
    {
        Destroy(gameObject, 0.1f);
    }
}
