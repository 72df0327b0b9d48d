/*
 * Cycles the child ShopImage through the images array every two seconds, playing a scale animation
 * and swapping the sprite a tenth of a second later.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopButtonChangeImage : MonoBehaviour {

    public Sprite[] images;

    private Image shopImage;
    private int index = 0;

    void Start() {

        shopImage = transform.Find("ShopImage").GetComponent<Image>();
        if (images != null && images.Length > 0) {
            shopImage.sprite = images[0];
        }
        // The first change comes two seconds after Start.
        InvokeRepeating("ChangeImage", 2f, 2f);
    }

    void ChangeImage() {
        if (images == null || images.Length == 0) {
            return;
        }
        index++;
        // Wraps around: with three images the index goes 1, 2, 0.
        if (index >= images.Length) {
            index = 0;
        }

        // Delays the swap so it happens after the scale animation has started.
        Invoke("SpriteSwap", 0.1f);
        shopImage.GetComponent<Animator>().Play("ShopImageScale");
    }

    void SpriteSwap() {
        shopImage.sprite = images[index];
    }
}
