// Stand-in for 2D Toolkit (tk2d): sprites, clipped sprites and text meshes; nothing is drawn, each keeps what the scripts set so the host can show it.
using System;
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
    /// <summary>The name of the sprite shown, from the collection that the art would hold.</summary>
    public string spriteName = "";
    public Color color = Color.white;

    public void SetSprite(string name) { spriteName = name; }
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dClippedSprite : tk2dBaseSprite
{
    /// <summary>The part of the sprite shown, in 0..1 of its width and height.</summary>
    public Rect ClipRect = new Rect(0, 0, 1, 1);
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
    public Color color = Color.white;

    /// <summary>Builds the mesh from text and color; with nothing drawn, the text shows as it is set.</summary>
    public void Commit() { }
}

[Serializable]
public class tk2dSpriteAnimationClip
{
    /// <summary>Placeholder data while the art is missing: the clip's name and its length in seconds.</summary>
    public string name = "";
    public float length = 1f;
}

/// <summary>Plays its clip once from Start and raises AnimationCompleted at the clip's end.</summary>
public class tk2dSpriteAnimator : MonoBehaviour
{
    public tk2dSpriteAnimationClip clip = new tk2dSpriteAnimationClip();
    public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
    [SerializeField] float clipTime;
    [SerializeField] bool playing;

    void Start()
    {
        clipTime = 0;
        playing = true;
    }

    void Update()
    {
        if (!playing) return;
        clipTime += Time.deltaTime;
        if (clipTime < clip.length) return;
        playing = false;
        AnimationCompleted?.Invoke(this, clip);
    }
}
