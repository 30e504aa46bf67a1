/*
 * Base for RectTransform tweens: subclasses supply how a Vector3 is read, set at start and set
 * each frame, and this class moves it from from to to along curve over time seconds. Play and
 * PlayReverse load mfrom and mto, apply the start value at once and arm lerp, then Update advances
 * it each frame after delay. At the end of a cycle Loop replays forward, Pong swaps direction and
 * None stops.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public abstract class Tween : MonoBehaviour
{
    protected abstract void UpdateMe(Vector3 v);
    protected abstract void Init(Vector3 v);
    protected abstract Vector3 Current();

    [SerializeField]
    public enum PlayOnStart
    {
        None,
        Play,
        PlayReverse,
    }
    [SerializeField]
    public enum Effect
    {
        None,
        Loop,
        Pong,
    }
    public System.Action OnFinish = () => { };

    public Vector3 from;
    public bool fromCurrent;
    public Vector3 to;
    public bool toCurrent;
    [SerializeField]
    public AnimationCurve curve = AnimationCurve.Linear(0, 0, 1, 1);
    public float time = 1;
    public float delay;
    public PlayOnStart playOnStart;
    public Effect effect;

    /// <summary>
    /// Progress from 0 to 1; -1 means no cycle is running, so Update does nothing.
    /// </summary>
    protected float lerp = -1;
    protected bool mStarted;
    protected Vector3 mfrom;
    protected Vector3 mto;
    protected bool _isForward;
    protected bool _isReverse;
    protected float startTime;
    protected RectTransform rt;
    protected bool init;
    public bool isPlaying
    {
        get
        {
            return _isForward || _isReverse;
        }
    }
    void Awake()
    {
        InitG();
    }

    void InitG()
    {
        // Runs once, from Awake or the first Play; fromCurrent and toCurrent capture the value
        // held at that moment.
        if (init)
            return;
        init = true;
        rt = GetComponent<RectTransform>();

        if (fromCurrent)
            from = Current();

        if (toCurrent)
            to = Current();
    }

    void Start()
    {
        if (playOnStart == Tween.PlayOnStart.Play)
            Play();
        else
        if (playOnStart == Tween.PlayOnStart.PlayReverse)
            PlayReverse();
    }

    void Update()
    {
        if (!isPlaying || lerp == -1)
            return;
        // The delay counts from the first Update after Play, not from the Play call, and applies
        // again on every Loop or Pong cycle.
        if (!mStarted && lerp == 0)
        {
            mStarted = true;
            startTime = Time.time + delay;
        }
        if (Time.time < startTime)
            return;

        // With time 0.5 at 60 frames a second each frame adds about 0.033, so a cycle takes about
        // 30 frames; time 0 gives an infinite step that the clamp turns into an immediate finish.
        lerp += 1 / time * Time.deltaTime;
        lerp = Mathf.Clamp01(lerp);
        // Curve values outside 0 to 1 overshoot or undershoot the endpoints.
        UpdateMe(mfrom + (mto - mfrom) * (curve.Evaluate(lerp)));
        if (lerp >= 1)
        {
            lerp = -1;
            mStarted = false;

            if (effect != Effect.None)
                RestartWithEffect();
            else Stop();
            // OnFinish fires at the end of every cycle, including each repeat of Loop and Pong, after
            // the next cycle has started or the tween has stopped, so it may play the tween again.
            OnFinish();
        }
    }

    void RestartWithEffect()
    {
        if (effect == Effect.Loop)
            Play();
        else
        if (effect == Effect.Pong)
        {
            // Pong clears the finished direction's flag before starting the other, so isPlaying
            // stays true across the swap.
            if (_isForward)
            {
                _isForward = false;
                PlayReverse();
            }
            else
            if (_isReverse)
            {
                _isReverse = false;
                Play();
            }
        }
    }
    public void Stop()
    {
        _isForward = false;
        _isReverse = false;
    }
    public void Play()
    {
        InitG();
        mfrom = from;
        mto = to;
        Init(mfrom);
        startTime = Time.time;
        lerp = 0;
        mStarted = false;
        _isForward = true;
    }

    public void PlayReverse()
    {
        InitG();
        mfrom = to;
        mto = from;
        Init(mfrom);
        startTime = Time.time;
        lerp = 0;
        mStarted = false;
        _isReverse = true;
    }


}
