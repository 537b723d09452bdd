/*
 * Scrolls this renderer's main texture horizontally, shifting the offset by scrollSpeed for each
 * second of game time.
 */
using UnityEngine;

public class TextureScroll : MonoBehaviour
{
    public Renderer rend;
    public float scrollSpeed = 0.5f;

    void Start()
    {
        rend = GetComponent<Renderer>();
    }

    void Update()
    {
        float offset = Time.time * scrollSpeed;
        rend.material.SetTextureOffset("_MainTex", new Vector2(offset, 0));
    }
}
