/*
 * Plays a horizontal strip of square frames by moving the material's texture offset. Start hides
 * the renderer and scales the texture to one frame. PlayAnimation turns playback on, and each
 * FixedUpdate advances a tick counter, moving one frame every fixedFrameTime ticks from startFrame
 * to endFrame. Past endFrame, playback either hides and resets or loops back to startFrame.
 */
using UnityEngine;


public class SpriteAnimation : MonoBehaviour {
    public bool isDisableOnEnd = true;

    public int fixedFrameTime = 3;

    public int startFrame;
    public int endFrame;

    public Vector2 startOffset;

    private int _textureHeight;
    private int _textureWidth;
    private int _totalFrames;
    private float _frameOffset;

    private Material _spriteMaterial;

    private string _targetTexture = "_MainTex";
	
    private int _currentFrame;
    private int _currentTime;

    private bool _isPlayAnimation;

    private void Start() {
        renderer.enabled = false;
        _spriteMaterial = renderer.material;

        _textureHeight = _spriteMaterial.mainTexture.height;
        _textureWidth = _spriteMaterial.mainTexture.width;

        // This assumes square frames: a 512x64 texture gives 8 frames, each 0.125 of the width.
        _totalFrames = _textureWidth / _textureHeight;
        _frameOffset = 1.0f / (_totalFrames);

        _spriteMaterial.SetTextureScale(_targetTexture, new Vector2(_frameOffset, 1));
        _currentFrame = startFrame;
    }
	
    private void ToNextFrame() {
		if (_currentFrame >= startFrame && _currentFrame <= endFrame) {
			_currentTime++;
            renderer.enabled = true;

            // With fixedFrameTime 3, each frame lasts three physics steps.
            if (_currentTime == fixedFrameTime) {
				_currentFrame++;
				_currentTime = 0;
            }
        }
        else {
            if (isDisableOnEnd) {
                resetAnimation();
            }
            else {
				_currentFrame = startFrame;
            }
        }

        // Example: frame 2 of 8 with a zero startOffset sets the x offset to 0.25.
        if (_currentFrame <= endFrame)
            _spriteMaterial.SetTextureOffset(_targetTexture, new Vector2(_currentFrame * _frameOffset + startOffset.x, startOffset.y));
    }

    public void PlayAnimation() {
        renderer.enabled = true;
        _isPlayAnimation = true;
    }

    public void resetAnimation() {
        renderer.enabled = false;
        _isPlayAnimation = false;
        _currentFrame = startFrame;
    }

    private void FixedUpdate() {
        if (_isPlayAnimation)
            ToNextFrame();
    }
}
