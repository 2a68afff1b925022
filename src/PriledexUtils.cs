using System;
using UnityEngine;

public static class PriledexUtils
{
	private static readonly DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	/// <summary>
	/// Milliseconds since 1970-01-01 UTC; callers pass DateTime.UtcNow.
	/// </summary>
	public static long CalculateEpochMillis(DateTime time)
	{
		return (long)(time - epoch).TotalMilliseconds;
	}

	/// <summary>
	/// A sprite over the whole texture (not a copy), pivot in the centre; a null texture gives null.
	/// </summary>
	public static Sprite CreateSpriteFromTexture(Texture2D texture)
	{
		if (texture == null)
		{
			return null;
		}
		return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(.5f, .5f));
	}
}
