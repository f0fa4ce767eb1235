// Stand-in for the 2D Toolkit (tk2d) plug-in: sprites record their sprite name, animators play a clip for 0.5 s of
// scaled time and then report it completed once, text meshes and progress bars keep their values.
using System;
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	/// <summary>The name last given to SetSprite.</summary>
	public string CurrentSpriteName;
	public void SetSprite(string name) { CurrentSpriteName = name; }
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
}

public class tk2dUIProgressBar : MonoBehaviour
{
	public float Value;
}

public class tk2dSpriteAnimationClip
{
	public string name;
}

/// <summary>A played clip completes after 0.5 s of scaled time (counted by its own Update, so only while it is active)
/// and calls AnimationCompleted(animator, clip) once. Playing the clip that is already playing goes on with it.</summary>
public class tk2dSpriteAnimator : MonoBehaviour
{
	const float ClipLength = 0.5f;
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
	tk2dSpriteAnimationClip clip;
	bool playing;
	float elapsed;
	int playFrame;

	public void Play(string name)
	{
		if (playing && clip.name == name) return;
		clip = new tk2dSpriteAnimationClip { name = name };
		playing = true;
		elapsed = 0;
		playFrame = Time.frameCount;
	}
	public void Stop() { playing = false; }

	void Update()
	{
		if (!playing || playFrame == Time.frameCount) return;
		elapsed += Time.deltaTime;
		if (elapsed < ClipLength - 1e-4f) return;
		playing = false;
		AnimationCompleted?.Invoke(this, clip);
	}
}
