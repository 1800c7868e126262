/*
 * Serializes a Unity Sprite as its texture, rect, a normalized pivot, pixels per unit and name;
 * Read pulls the values back in the same order and rebuilds the sprite with Sprite.Create.
 */
using UnityEngine;
using System.ComponentModel;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class ES2_Sprite : ES2Type
{		
	public ES2_Sprite() : base(typeof(Sprite)){key = 31;}
	
	public override void Write(object data, ES2Writer writer)
	{
        Sprite _sprite = (Sprite)data;
        writer.Write(_sprite.texture);
        writer.Write(_sprite.rect);
        // Converts the bounds center to a 0..1 pivot: center 0 gives 0.5, and center equal to
        // extents gives 0.
        float xOrigin = (((-_sprite.bounds.center.x / _sprite.bounds.extents.x) / 2) + 0.5f);
        float yOrigin = (((-_sprite.bounds.center.y / _sprite.bounds.extents.y) / 2) + 0.5f);
        writer.Write(new Vector2(xOrigin, yOrigin));
        // Pixels per unit, for example 100 pixels wide over 1 world unit gives 100.
        writer.Write(_sprite.textureRect.width / _sprite.bounds.size.x);
        writer.Write(_sprite.name);
    }

    public override object Read(ES2Reader reader)
    {
        // Argument order matches the write order, so changing either side breaks reading.
        Sprite _sprite = Sprite.Create(
            reader.Read<Texture2D>(), reader.Read<Rect>(),
            reader.Read<Vector2>(), reader.Read<float>()
            );
        _sprite.name = reader.Read<string>();
        return _sprite;
    }
}
