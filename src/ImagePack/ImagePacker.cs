using UnityEngine;
using System.Collections.Generic;
 
namespace ImagePack
{
	//Imagepack 本体
	public class ImagePacker
	{
		public enum FailCode
		{
			FailedParsingArguments = 1,
			ImageExporter,
			MapExporter,
			NoImages,
			ImageNameCollision,
			FailedToLoadImage,
			FailedToPackImage,
			FailedToCreateImage,
			FailedToSaveImage,
			FailedToSaveMap,
		}

		//画像の並び順　どの画像が何処に配置されているかのリスト
		private readonly Dictionary<string, Rectangle> imagePlacement = new Dictionary<string, Rectangle>();
		//パディングの値 各テクスチャをパッキングする際の間隔値
		private int padding;
		//パッキング先のサイズ
		private int outputWidth;
		private int outputHeight;
		//マップデータを出力するかのフラグ
		private bool generateMap;
		// 登録リスト
		private Dictionary<string, PackerInfo> imgPackInfoList;
		//生成したテクスチャを破棄してよいかのフラグ
		private bool Release;

		//デバック用ログ関数
		public static void Log(object message)
		{
#if UNITY_EDITOR
			Debug.LogWarning("■" + message);
#endif
		}

		//登録済みの座標情報からスプライトを切り出す
		public int PackImage(List<PackerInfo> in_imgPackInfoList, out Texture2D in_outputImagem, out Sprite[] in_outSprites)
		{
			List<Sprite> tmpSpriteList = new List<Sprite>();

			Rect spriteRect;
			Sprite tmpSprite;
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            string tmpstr = string.Empty;

			in_outputImagem = null;

            foreach (PackerInfo packinfo in in_imgPackInfoList)
            {
                Point point = packinfo.point;
                Size size = packinfo.size;

                spriteRect = new Rect(point.X, point.Y, size.Width, size.Height);
                tmpstr = "画像切り取り:" + packinfo.name + " x:" + point.X + " y:" + point.Y + " w:" + size.Width + " h:" + size.Height;
                Log(tmpstr);
                builder.Append(tmpstr + "\n");

                Vector2 spritePivot = new Vector2(0.5f, 0.5f);

                if (in_outputImagem == null)
                {
                    in_outputImagem = in_imgPackInfoList[0].texture;
                }

                tmpSprite = Sprite.Create(in_outputImagem, spriteRect, spritePivot, 1f);
                tmpSprite.name = packinfo.name;

                tmpSpriteList.Add(tmpSprite);
            }

			in_outSprites	= tmpSpriteList.ToArray();

			return 0;
		}

		public int PackImage(Sprite[] sprites, bool requirePowerOfTwo, bool requireSquareImage, int maximumWidth, int maximumHeight, int imagePadding, out Texture2D outputImage, out Sprite[] outSprites)
		{
			List<PackerInfo> PackInfoList	= new List<PackerInfo>();

			for(int i = 0; i < sprites.Length; i++)
			{
				PackerInfo info	= new PackerInfo(sprites[i].texture, sprites[i].name,(int)sprites[i].rect.x,(int)sprites[i].rect.y, (int)sprites[i].rect.width,(int)sprites[i].rect.height);
				PackInfoList.Add(info);
			}

			return PackImage(PackInfoList, requirePowerOfTwo, requireSquareImage, maximumWidth, maximumHeight, imagePadding, out outputImage, out outSprites);
		}

		public int PackImage(Texture2D[] textures, bool requirePowerOfTwo, bool requireSquareImage, int maximumWidth, int maximumHeight, int imagePadding, out Texture2D outputImage, out Sprite[] outSprites)
		{
			List<PackerInfo> PackInfoList	= new List<PackerInfo>();

			for(int i = 0; i < textures.Length; i++)
			{
				PackerInfo info	= new PackerInfo(textures[i], textures[i].name,0,0,  textures[i].width, textures[i].height);
				PackInfoList.Add(info);
			}

			return PackImage(PackInfoList, requirePowerOfTwo, requireSquareImage, maximumWidth, maximumHeight, imagePadding, out outputImage, out outSprites);
		}

		//パッキングしたテクスチャとスプライトを返す関数
		public int PackImage(List<PackerInfo> in_imgPackInfoList, bool in_requirePowerOfTwo, bool in_requireSquareImage, int in_maximumWidth, int in_maximumHeight, int in_imagePadding, out Texture2D in_outputImage, out Sprite[] in_outSprites )
		{
			in_outputImage	= null;
			in_outSprites	= null;
			Dictionary<string, Rect> outputMap = null;
			int result = PackImageProc(in_imgPackInfoList, in_requirePowerOfTwo, in_requireSquareImage, in_maximumWidth, in_maximumHeight, in_imagePadding, false, ref in_outputImage, ref outputMap, ref in_outSprites);	
			return result;
		}

		public int PackImage(Sprite[] sprites, bool requirePowerOfTwo, bool requireSquareImage, int maximumWidth, int maximumHeight, int imagePadding, out Texture2D outputImage, out Dictionary<string, Rect> outputMap)
		{
			List<PackerInfo> PackInfoList	= new List<PackerInfo>();

			for(int i = 0; i < sprites.Length; i++)
			{
				PackerInfo info	= new PackerInfo(sprites[i].texture, sprites[i].name,(int)sprites[i].rect.x,(int)sprites[i].rect.y,  (int)sprites[i].rect.width, (int)sprites[i].rect.height);
				PackInfoList.Add(info);
			}

			return PackImage(PackInfoList, requirePowerOfTwo, requireSquareImage, maximumWidth, maximumHeight, imagePadding, out outputImage, out outputMap);
		}

		public int PackImage(Texture2D[] textures, bool requirePowerOfTwo, bool requireSquareImage, int maximumWidth, int maximumHeight, int imagePadding, out Texture2D outputImage, out Dictionary<string, Rect> outputMap)
		{
			List<PackerInfo> PackInfoList	= new List<PackerInfo>();

			for(int i = 0; i < textures.Length; i++)
			{
				PackerInfo info	= new PackerInfo(textures[i], textures[i].name,0,0,  textures[i].width, textures[i].height);
				PackInfoList.Add(info);
			}

			return PackImage(PackInfoList, requirePowerOfTwo, requireSquareImage, maximumWidth, maximumHeight, imagePadding, out outputImage, out outputMap);
		}


		//パッキングしたテクスチャとマップデータを返す関数
		public int PackImage(List<PackerInfo> in_imgPackInfoList, bool in_requirePowerOfTwo, bool in_requireSquareImage, int in_maximumWidth, int in_maximumHeight, int in_imagePadding, out Texture2D in_outputImage, out Dictionary<string, Rect> outputMap)
		{
			in_outputImage	= null;
			outputMap		= null;

			Sprite[] tOutSprites = null;
			int result = PackImageProc(in_imgPackInfoList, in_requirePowerOfTwo, in_requireSquareImage, in_maximumWidth, in_maximumHeight, in_imagePadding, true, ref in_outputImage, ref outputMap, ref tOutSprites);	
			return result;
		}


		//Unityのパッキング機能でテクスチャのパッキングを行う関数
		private int PackImageProc2(List<PackerInfo> in_imgPackInfoList, bool in_requirePowerOfTwo, bool in_requireSquareImage, int in_maximumWidth, int in_maximumHeight, int in_imagePadding, bool in_generateMap, ref Texture2D in_outputImage, ref Dictionary<string, Rect> in_outputMap, ref Sprite[] in_outSprites )
		{
			//入力値の保存
			outputWidth = in_maximumWidth;
			outputHeight = in_maximumHeight;
			padding = in_imagePadding;
			generateMap = in_generateMap;
			imgPackInfoList	= new Dictionary<string, PackerInfo>();
			//各情報の初期化
			imagePlacement.Clear();

			Texture2D tempTexture = new Texture2D(outputWidth, outputHeight, TextureFormat.RGBA32, false);
			tempTexture.name="image_packer";

			Rect[]			packedRects;
			Texture2D[]		textures	= new Texture2D[in_imgPackInfoList.Count];
			string[]		tmpNames 	= new string[in_imgPackInfoList.Count];
			// 配置を行う
			imgPackInfoList	= new Dictionary<string, PackerInfo>();

			//必要なサイズ順で整列を行う
			in_imgPackInfoList.Sort(CompareBySize);

			for(int i = 0; i < in_imgPackInfoList.Count; i++)
			{
				PackerInfo packInfo = in_imgPackInfoList[i];
				Log("ソート結果:" + packInfo.name);
				imgPackInfoList.Add(packInfo.name,packInfo);

				tmpNames[i] = packInfo.name;
				textures[i] = packInfo.texture;
			}

			packedRects = tempTexture.PackTextures(textures, 0, 1024, false);

			in_outputImage = tempTexture;
			if(in_outputImage == null)
			{
				return (int)FailCode.FailedToSaveImage;
			}
			in_outputImage.Apply(true, false);

			if (in_generateMap)
			{
				Dictionary<string, Rect> tempMap = new Dictionary<string, Rect>();
				for (int i = 0; i < packedRects.Length; i++)
				{
					tempMap.Add(tmpNames[i], packedRects[i]);
				}

				in_outputMap = tempMap;
			}
			else
			{
				Sprite tempSprite;
				List<Sprite> tmpSpriteList = new List<Sprite>();
				Vector2 spritePivot = new Vector2(0.5f,0.5f);
				
				in_outSprites = new Sprite[in_imgPackInfoList.Count];
				for(int i=0; i<packedRects.Length; i++)
				{ 
					tempSprite = Sprite.Create(tempTexture,packedRects[i], spritePivot, 1f);
					tempSprite.name=tmpNames[i];
					tmpSpriteList.Add(tempSprite);
				}
				in_outSprites	= tmpSpriteList.ToArray();
			}
			return 0; 
		}

		//テクスチャのパッキングを行う関数
		private int PackImageProc(List<PackerInfo> in_imgPackInfoList, bool in_requirePowerOfTwo, bool in_requireSquareImage, int in_maximumWidth, int in_maximumHeight, int in_imagePadding, bool in_generateMap, ref Texture2D in_outputImage, ref Dictionary<string, Rect> in_outputMap, ref Sprite[] in_outSprites )
		{
			//入力値の保存
			outputWidth = in_maximumWidth;
			outputHeight = in_maximumHeight;
			padding = in_imagePadding;
			generateMap = in_generateMap;

			//各情報の初期化
			imgPackInfoList	= new Dictionary<string, PackerInfo>();
			imagePlacement.Clear();

			//必要なサイズ順で整列を行う
			in_imgPackInfoList.Sort(CompareBySize);

			for(int i = 0; i < in_imgPackInfoList.Count; i++)
			{
				PackerInfo packInfo = in_imgPackInfoList[i];
				Log("ソート結果:" + packInfo.name);
				if (imgPackInfoList.ContainsKey(packInfo.name))
					return (int)FailCode.ImageNameCollision;
				imgPackInfoList.Add(packInfo.name,packInfo);
			}

			//Pow2とか指定し同時に配置を行う
			if (!PackImageRectangles(in_requirePowerOfTwo, in_requireSquareImage))
				return (int)FailCode.FailedToPackImage;

			//配置成功したら指定のサイズのテクスチャを生成する
			in_outputImage = CreateOutputImage(outputWidth, outputHeight);
			if(in_outputImage == null) { return (int)FailCode.FailedToSaveImage;}
			in_outputImage.Apply(true, false);

			if (in_generateMap)
			{
				in_outputMap = GetGenerateMap();
			}
			else
			{
				in_outSprites	= GetSpriteList(in_outputImage);
			}
			imagePlacement.Clear();
			return 0; 
		}

		//配置情報から名称と切り取り範囲のマップを作成する
		private Dictionary<string, Rect> GetGenerateMap()
		{
			Dictionary<string, Rect> tempMap = new Dictionary<string, Rect>();

			//Keysを列挙しながら書き換えられないので配列に直して処理する
			string[] keys = new string[imagePlacement.Keys.Count];
			imagePlacement.Keys.CopyTo(keys, 0);
			foreach (var key in keys)
			{
				//パディングを除いた元のサイズに戻す
				Size size = imgPackInfoList[key].size;
				Rectangle data = imagePlacement[key];
				data.Width = size.Width;
				data.Height = size.Height;
				imagePlacement[key] = data;			
			}

			foreach (KeyValuePair<string, Rectangle> entry in imagePlacement)
			{
				tempMap.Add(entry.Key, new Rect(entry.Value.X, entry.Value.Y, entry.Value.Width, entry.Value.Height));
			}
			return tempMap;
		}

		//並び替えを行う関数 横幅、縦幅の大きい順
		private static int CompareBySize(PackerInfo a, PackerInfo b)
		{
			int num = -a.size.Width.CompareTo(b.size.Width);
			if (num != 0)
			{
				return num;
			}
			num = -a.size.Height.CompareTo(b.size.Height);
			if (num != 0)
			{
				return num;
			}
			return 0;
		}
 
		//テクスチャの配置を行う
		private bool PackImageRectangles(bool in_requirePow2, bool in_requireSquare)
		{
			bool tryExpanding;
			Dictionary<string, Rectangle> testImagePlacement = new Dictionary<string, Rectangle>();


			//最小サイズの記録
			int minWidth	= int.MaxValue;
			int minHeight	= int.MaxValue;
			foreach (PackerInfo entry in imgPackInfoList.Values)
			{
				Size size = entry.size;
				minWidth	= System.Math.Min(minWidth, size.Width);
				minHeight	= System.Math.Min(minHeight, size.Height);
			}

			int spriteMaxWidth	= outputWidth;
			int spriteMaxHeight	= outputHeight;

			tryExpanding = false;
			while (true)
			{
				testImagePlacement.Clear();
				//現在の設定で配置できるか判定
				if (!TestPackingImages(spriteMaxWidth, spriteMaxHeight, testImagePlacement))
				{
					//現在のサイズで配置が行えなかった場合
					if (imagePlacement.Count == 0)
					{
						//1枚も配置できていない場合は失敗
						return false;
					}
					else if (tryExpanding)
					{
						//拡大後に配置できなかった場合は前回の配置を使う
						return true;
					}
					else
					{
						//一度だけサイズを広げて再配置を行う
						tryExpanding = true;
						spriteMaxWidth	+= minWidth + padding + padding;
						spriteMaxHeight	+= minHeight + padding + padding;
						continue;
					}
				}
				else
				{
					//配置できた場合は配置状況とサイズを反映
					imagePlacement.Clear();
					foreach (KeyValuePair<string, Rectangle> entry in testImagePlacement)
					{
						imagePlacement.Add(entry.Key,entry.Value);
					}

					//使用したスペースの計算
					spriteMaxWidth	= spriteMaxHeight=0;
					foreach (KeyValuePair<string, Rectangle> entry in imagePlacement)
					{
						spriteMaxWidth	= System.Math.Max(spriteMaxWidth,entry.Value.Right);
						spriteMaxHeight	= System.Math.Max(spriteMaxHeight, entry.Value.Bottom);
					}

					//パディングを引く
					if (!tryExpanding)
					{
						spriteMaxWidth	-= padding;
					}
					spriteMaxHeight	-= padding;

					//2の乗数のテクスチャサイズが必要な場合はサイズを合わせる
					if (in_requirePow2)
					{
						spriteMaxWidth	= FindNextPowerOfTwo(spriteMaxWidth);
						spriteMaxHeight	= FindNextPowerOfTwo(spriteMaxHeight);
					}
					//正方形が必要な場合は大きい方にあわせる
					if (in_requireSquare)
					{
						int maxSize	= System.Math.Max(spriteMaxWidth, spriteMaxHeight);
						spriteMaxWidth	= spriteMaxHeight	= maxSize;
					}
					//使用した大きさと前回のサイズが一致しているなら成功を返却
					if(spriteMaxWidth == outputWidth && spriteMaxHeight == outputHeight)
					{
						if (tryExpanding)
							return true;
						
						tryExpanding = true;
					}
					outputWidth	= spriteMaxWidth;
					outputHeight	= spriteMaxHeight;
					if(!tryExpanding)
					{
						spriteMaxWidth	-= minWidth;
					}
					spriteMaxHeight	-= minHeight;
					//サイズを縮めて再度配置開始
				}
			}
		}

		//指定サイズに全て配置できるかのテストを行う関数
		private bool TestPackingImages(int testWidth, int testHeight, Dictionary<string, Rectangle> testImagePlacement)
		{
			//長方形配置アルゴリズム
			RectanglePacker packer = new RectanglePacker(testWidth, testHeight);

			foreach (PackerInfo entry in imgPackInfoList.Values)
			{
				Size size = imgPackInfoList[entry.name].size;
				Point point;
				//入力
				if(!packer.TryPack(size.Width + padding, size.Height + padding, out point))
				{
					//配置に失敗したら失敗を返却
					return false;
				}
				if(!testImagePlacement.ContainsKey(entry.name))
				{
					testImagePlacement.Add(entry.name, new Rectangle(point.X,point.Y,size.Width + padding,size.Height + padding));
				}
			}
			//配置成功記録
			return true;
		}

		//配置情報を元に生成したテクスチャからスプライトを切り出す
		private Sprite[] GetSpriteList(Texture2D putImage)
		{
			List<Sprite> tmpSpriteList = new List<Sprite>();
			Rectangle imageRegion;
			Rect spriteRect;
			Sprite tmpSprite;
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			string tmpstr = string.Empty;

			foreach (PackerInfo pinfo in imgPackInfoList.Values)
			{
				//画像の配置場所取得
				imageRegion = imagePlacement[pinfo.name];
				spriteRect = new Rect(imageRegion.X, imageRegion.Y, pinfo.width, pinfo.height);

				tmpstr = "画像切り取り:" + pinfo.name + " x:" + imageRegion.X + " y:" + imageRegion.Y + " w:" + imageRegion.Width + " h:" + imageRegion.Height;
				Log(tmpstr); 
				builder.Append(tmpstr + "\n");                

				Vector2 spritePivot = new Vector2(0.5f, 0.5f);

				tmpSprite = Sprite.Create(putImage, spriteRect, spritePivot, 1f);
				tmpSprite.name = pinfo.name;

				tmpSpriteList.Add(tmpSprite);
			}

			return tmpSpriteList.ToArray();
		}

		//テクスチャを生成し、配置位置の座標データを使い各テクスチャの色情報を書き込む
		private Texture2D CreateOutputImage(int in_outputWidth, int in_outputHeight)
		{
			try
			{
				Rectangle region;
				//生成用の新しいテクスチャ
				Texture2D tempTexture = new Texture2D(in_outputWidth, in_outputHeight, TextureFormat.ARGB32, false);
				tempTexture.name="image_packer";
				Release = true;

				Color[] _register_color = new Color [in_outputWidth * in_outputHeight];
				
				tempTexture.SetPixels (_register_color);
				foreach (PackerInfo entry in imgPackInfoList.Values)
				{
					region = imagePlacement[entry.name];
					Color[] _pat = entry.texture.GetPixels (entry.x, entry.y, entry.width, entry.height);
					tempTexture.SetPixels(region.X, region.Y, entry.width, entry.height, _pat);

				}
				return tempTexture;
			}
			catch
			{
				return null;
			}
		}

		//次の2の累乗を求める
		private int FindNextPowerOfTwo(int k)
		{
			k--;
			for (int i = 1; i < 32; i <<= 1)
				k |= k >> i;
				
			return k + 1;
		}

		//テクスチャのゴミを捨てる関数
		public void ReleaseTexture(Texture2D texture)
		{
			if (texture != null && Release)
				Object.Destroy(texture);
		}
	}

	//処理記録用のクラス
	public class PackerInfo
	{
		//パラメーター
		//入力時に使われるテクスチャ
		public Texture2D texture { get; private set; }
		//名称
		public string name { get; private set; }
		//投入元座標
		public Point point	{ get; set; }
		//サイズ
		public Size size	{ get; set; }

		//入力される座標
		public int x	{ get { return this.point.X; } set { this.point.X = value; } }
		public int y	{ get { return this.point.Y; } set { this.point.Y = value; } }

		//入力されている横幅

		public int width		{ get { return this.size.Width; } set { this.size.Width = value; } }
		public int height		{ get { return this.size.Height; } set { this.size.Height = value; } }

		//コンストラクタ
		public PackerInfo(Texture2D texture,string name,int x,int y,int w,int h)
		{
			this.texture = texture;
			this.name = name;
			this.point = new Point(x, y);
			this.size = new Size(w, h);
		}

		//入力する関数
		public void SetRect(int x, int y, int w, int h)
		{
			this.x = x;
			this.y = y;
			this.width = w;
			this.height = h;
		}
	}

}
