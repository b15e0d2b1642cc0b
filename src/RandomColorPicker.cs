using System.Collections.Generic;
using UnityEngine;

public class RandomColorPicker : MonoBehaviour
{
    [SerializeField] SpriteRenderer sprite;
    [SerializeField] List<Color> colors;

    // Start is called before the first frame update
    void Start()
    {
        // An empty list leaves the sprite's colour unchanged.
        if (colors.Count == 0)
            return;

        sprite.color = colors[Random.Range(0, colors.Count)];
    }
}
