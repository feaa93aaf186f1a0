/*
 * Checks ImagePacker.PackImage, which packs textures or sprites into one atlas within a maximum
 * width and height. It returns 0 on success or a FailCode, with a null atlas on failure. Results
 * come back either as Sprites on the atlas or as a name-to-Rect map. Every source pixel gets a
 * distinct colour from its texture index and position, so a misplaced, cropped or flipped copy
 * fails the pixel comparison.
 */
using System.Collections.Generic;
using ImagePack;
using UnityEngine;
using Xunit;

public class PackingTests
{
	/// <summary>
	/// Width and height pairs. The areas add up to 131 pixels, well inside the 16 by 32 limit used
	/// below.
	/// </summary>
	static readonly int[,] Sizes = { { 8, 8 }, { 5, 3 }, { 3, 6 }, { 4, 4 }, { 2, 2 }, { 7, 2 } };

	// textures of several sizes, each pixel coloured after its texture and place
	static Texture2D[] Images()
	{
		var images = new Texture2D[Sizes.GetLength(0)];
		for (int i = 0; i < images.Length; i++)
		{
			var t = new Texture2D(Sizes[i, 0], Sizes[i, 1]) { name = "img" + i };
			for (int y = 0; y < t.height; y++)
				for (int x = 0; x < t.width; x++)
					t.SetPixel(x, y, new Color(i / 8f, x / 8f, y / 8f, 1f));
			images[i] = t;
		}
		return images;
	}

	// each rect holds its image's pixels, lies in the atlas, and keeps the padding from every other one
	static void AssertPacked(Texture2D atlas, Texture2D[] images, IDictionary<string, Rect> rects, int padding)
	{
		Assert.Equal(images.Length, rects.Count);
		foreach (Texture2D image in images)
		{
			Rect r = rects[image.name];
			// Only the position is free; the size must equal the image's.
			Assert.Equal(new Rect(r.x, r.y, image.width, image.height), r);
			Assert.True(r.xMin >= 0 && r.yMin >= 0 && r.xMax <= atlas.width && r.yMax <= atlas.height, image.name + " out of the atlas");
			Assert.Equal(image.GetPixels(), atlas.GetPixels((int)r.x, (int)r.y, image.width, image.height));
			foreach (Texture2D other in images)
			{
				Rect o = rects[other.name];
				if (other != image)
					Assert.False(new Rect(r.x - padding, r.y - padding, r.width + padding, r.height + padding).Overlaps(o), image.name + " overlaps " + other.name);
			}
		}
	}

	static Dictionary<string, Rect> ByName(Sprite[] sprites, Texture2D atlas)
	{
		var rects = new Dictionary<string, Rect>();
		foreach (Sprite s in sprites)
		{
			Assert.Same(atlas, s.texture);
			// Add throws on a repeated sprite name, and every sprite must lie on the returned
			// atlas.
			rects.Add(s.name, s.rect);
		}
		return rects;
	}

	[Fact]
	public void PacksImagesIntoOneAtlasWithoutOverlap()
	{
		Texture2D[] images = Images();

		int result = new ImagePacker().PackImage(images, false, false, 16, 32, 0, out Texture2D atlas, out Sprite[] sprites);

		Assert.Equal(0, result);
		Assert.True(atlas.width <= 16 && atlas.height <= 32);
		AssertPacked(atlas, images, ByName(sprites, atlas), 0);
	}

	[Fact]
	public void PaddingSeparatesImagesInSpritesAndMap()
	{
		Texture2D[] images = Images();
		var packer = new ImagePacker();

		Assert.Equal(0, packer.PackImage(images, false, false, 32, 32, 2, out Texture2D atlas, out Sprite[] sprites));
		AssertPacked(atlas, images, ByName(sprites, atlas), 2);

		// The same packer is reused for the overload that returns a name-to-Rect map.
		Assert.Equal(0, packer.PackImage(images, false, false, 32, 32, 2, out Texture2D mapAtlas, out Dictionary<string, Rect> map));
		AssertPacked(mapAtlas, images, map, 2);
	}

	// sprites cut from one shared texture are packed as their own rects, not as the whole texture
	[Fact]
	public void SpritesOfASharedTexturePackTheirOwnRects()
	{
		Texture2D sheet = Images()[0];
		// Two rects of the 8 by 8 sheet, at (0,0) size 3 by 2 and at (4,5) size 2 by 3.
		var sprites = new[] { Sprite.Create(sheet, new Rect(0, 0, 3, 2), Vector2.zero), Sprite.Create(sheet, new Rect(4, 5, 2, 3), Vector2.zero) };
		sprites[0].name = "a";
		sprites[1].name = "b";

		Assert.Equal(0, new ImagePacker().PackImage(sprites, false, false, 16, 16, 0, out Texture2D atlas, out Dictionary<string, Rect> map));

		foreach (Sprite s in sprites)
		{
			Rect r = map[s.name];
			Assert.Equal(new Vector2(s.rect.width, s.rect.height), new Vector2(r.width, r.height));
			Assert.Equal(sheet.GetPixels((int)s.rect.x, (int)s.rect.y, (int)s.rect.width, (int)s.rect.height), atlas.GetPixels((int)r.x, (int)r.y, (int)r.width, (int)r.height));
		}
	}

	[Fact]
	public void PowerOfTwoAndSquareSizeTheAtlas()
	{
		Texture2D[] images = Images();

		// Both flags set together make the atlas square with a power-of-two side.
		new ImagePacker().PackImage(images, true, true, 32, 32, 0, out Texture2D atlas, out Sprite[] sprites);

		Assert.Equal(atlas.width, atlas.height);
		// w & (w-1) is 0 only for powers of two: 16 & 15 is 0, but 24 & 23 is 16.
		Assert.Equal(0, atlas.width & (atlas.width - 1));
		AssertPacked(atlas, images, ByName(sprites, atlas), 0);
	}

	[Fact]
	public void FailsWhenAnImageCannotFit()
	{
		// The 40-pixel width is over the 32 limit however the images are placed.
		var images = new[] { new Texture2D(4, 4) { name = "small" }, new Texture2D(40, 4) { name = "wide" } };

		int result = new ImagePacker().PackImage(images, false, false, 32, 32, 0, out Texture2D atlas, out Sprite[] sprites);

		Assert.Equal((int)ImagePacker.FailCode.FailedToPackImage, result);
		Assert.Null(atlas);
	}

	[Fact]
	public void TwoImagesOfOneNameAreANameCollision()
	{
		var images = new[] { new Texture2D(4, 4) { name = "same" }, new Texture2D(2, 2) { name = "same" } };

		int result = new ImagePacker().PackImage(images, false, false, 32, 32, 0, out Texture2D atlas, out Sprite[] sprites);

		Assert.Equal((int)ImagePacker.FailCode.ImageNameCollision, result);
		Assert.Null(atlas);
	}
}
