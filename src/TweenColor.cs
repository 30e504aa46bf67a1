/*
 * Animates the color of this object's Graphic from from to to along curve, with the same Play,
 * PlayReverse, delay and None/Loop/Pong handling as Tween but on Color values. applyOnChildren
 * also drives every Graphic from GetComponentsInChildren, and alphaOnly keeps each graphic's RGB
 * and animates only alpha, on Shadow effects too. A Graphic on the same object is needed, since
 * Play, PlayReverse and fromCurrent all use it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class TweenColor : MonoBehaviour
{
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
    public Action OnFinish = () => { };
    public Color from = Color.white;
    public bool fromCurrent;
    public Color to = Color.white;
    public bool toCurrent;
    [SerializeField]
    public AnimationCurve curve = AnimationCurve.Linear(0, 0, 1, 1);
    public float time = 1;
    public float delay;
    public PlayOnStart playOnStart;
    public Effect effect;
    public bool applyOnChildren;
    public bool alphaOnly;

    protected float lerp = -1;
    protected bool mStarted;
    protected Color mfrom;
    protected Color mto;
    protected bool _isForward;
    protected bool _isReverse;
    protected float startTime;
    protected RectTransform rt;
    protected bool init;
    protected Graphic graphic;

    protected Graphic[] childrenGraphics;
    protected Shadow[] shadowsEffects;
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
        if (init)
            return;

        init = true;
        rt = GetComponent<RectTransform>();
        graphic = GetComponent<Graphic>();
        // shadowsEffects starts with this object's Shadow components and, with applyOnChildren,
        // grows to include those found in children.
        shadowsEffects = GetComponents<Shadow>();

        // Child graphics and shadows are gathered once here, so children added later are not
        // animated.
        if (applyOnChildren)
        {
            childrenGraphics = GetComponentsInChildren<Graphic>();
            Shadow[] sts = GetComponentsInChildren<Shadow>();
            Shadow[] stso = shadowsEffects;
            // Builds one array of both lengths, copying this object's shadows first and the child
            // ones after.
            shadowsEffects = new Shadow[sts.Length + stso.Length];
            for (int i = 0; i < stso.Length; i++)
            {
                shadowsEffects[i] = stso[i];
            }
            for (int i = 0; i < sts.Length; i++)
            {
                shadowsEffects[i + stso.Length] = sts[i];
            }
        }

        // Taken from the Graphic's color at the first InitG.
        if (fromCurrent)
            from = graphic.color;

        if (toCurrent)
            to = graphic.color;
    }

    void Start()
    {
        if (playOnStart == TweenColor.PlayOnStart.Play)
            Play();
        else
        if (playOnStart == TweenColor.PlayOnStart.PlayReverse)
            PlayReverse();
    }

    void Update()
    {
        if (!isPlaying || lerp == -1)
            return;
        if (!mStarted && lerp == 0)
        {
            mStarted = true;
            startTime = Time.time + delay;
        }
        if (Time.time < startTime)
            return;

        // Same per-frame step as Tween: deltaTime / time is added and clamped to 1.
        lerp += 1 / time * Time.deltaTime;
        lerp = Mathf.Clamp01(lerp);
        if (alphaOnly)
        {
            

            // Color arithmetic is per channel, e.g. alpha 1 to alpha 0 with the curve at 0.25
            // gives alpha 0.75; only that alpha is kept, with mfrom's RGB on this graphic.
            Color a =  mfrom + (mto - mfrom) * (curve.Evaluate(lerp));
            graphic.color = new Color(mfrom.r, mfrom.g, mfrom.b, a.a);
            foreach (var _st in shadowsEffects)
            {
                _st.effectColor = new Color(_st.effectColor.r, _st.effectColor.g, _st.effectColor.b, a.a);
            }
        }
        else
        {
            graphic.color = mfrom + (mto - mfrom) * (curve.Evaluate(lerp));
        }

        // Children are set after this object; with alphaOnly each keeps its own RGB, otherwise
        // each gets the full interpolated color.
        if (applyOnChildren)
        {
            foreach (var _g in childrenGraphics)
            {
                if (alphaOnly)
                {
                    Color a = mfrom + (mto - mfrom) * (curve.Evaluate(lerp));
                    _g.color = new Color(_g.color.r, _g.color.g, _g.color.b, a.a);
                    foreach (var _st in shadowsEffects)
                    {
                        _st.effectColor = new Color(_st.effectColor.r, _st.effectColor.g, _st.effectColor.b, a.a);
                    }
                }
                else
                {
                    _g.color = mfrom + (mto - mfrom) * (curve.Evaluate(lerp));
                }
            }
        }
            


        if (lerp >= 1)
        {
            lerp = -1;
            mStarted = false;

            if (effect != TweenColor.Effect.None)
                RestartWithEffect();
            else Stop();
            OnFinish();
        }
    }

    void RestartWithEffect()
    {
        if (effect == TweenColor.Effect.Loop)
            Play();
        else
        if (effect == TweenColor.Effect.Pong)
        {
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
        // The start color is applied to this graphic at once so it shows during the delay;
        // children change only from the first step.
        graphic.color = mfrom;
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
        graphic.color = mfrom;
        startTime = Time.time;
        lerp = 0;
        mStarted = false;
        _isReverse = true;
    }


}
