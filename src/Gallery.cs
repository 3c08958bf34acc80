/*
 * Shows a list of images, loaded by path from Resources, on a surface. Each press of the surface
 * button moves to the next image, and a press on the last image raises OnGalleryComplete instead.
 */
using UnityEngine;

public class Gallery : MonoBehaviour
{
    public delegate void GalleryComplete();

    public string[] images;
    public MeshRenderer surface;
    public Button surfaceButton;

    public GalleryComplete OnGalleryComplete;
    private int imageIndex;

    private void Start()
    {
        surfaceButton.OnButtonPressed += OnClickedNext;
        SwitchTexture();
    }

    private void Update()
    {
    }

    private void SwitchTexture()
    {
        string imagePath = images[imageIndex];
        Texture texture = Resources.Load(imagePath) as Texture;
        surface.material.mainTexture = texture;
        // Unloading after the swap lets the texture shown before be released once nothing
        // references it.
        Resources.UnloadUnusedAssets();
    }

    private void OnClickedNext()
    {
        // With 3 images, a press at index 2 completes the gallery, so the index never goes past
        // the last entry.
        if (imageIndex + 1 == images.Length)
        {
            OnGalleryComplete();
            return;
        }

        ++imageIndex;

        SwitchTexture();
    }
}
