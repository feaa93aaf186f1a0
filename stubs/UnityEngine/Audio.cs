// Stand-in for the Unity engine's sound and asset bundles: clips and bundles are named handles,
// nothing is played or unpacked (no sound device, no packed assets here).
namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public void Play() { }
		public void PlayDelayed(float delay) { }
		public void PlayOneShot(AudioClip c) { }
		public void Stop() { }
	}

	public class AssetBundle : Object
	{
		/// <summary>The bundle holds no asset here (only what a test put in Resources.Held, by the asset's name).</summary>
		public Object LoadAsset(string assetName) { return Resources.Load(assetName); }
		public Object Load(string assetName) { return LoadAsset(assetName); }
		public string[] GetAllAssetNames() { return new string[0]; }
	}
}
