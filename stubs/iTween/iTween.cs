// Stand-in for iTween, the third-party Unity tweening asset (global class iTween), written from how
// the game calls it. Each tween is an iTween component added to the tweened object (which may be
// inactive: it runs once the object is). It waits out "delay", then drives the position (world, or
// local with "islocal"), scale, rotation, a value, an AudioSource's volume or the camera-fade
// overlay's alpha frame by frame over "time" (or a time from "speed") with the game's ease curves and
// "looptype", sends "onstart", "onupdate" and "oncomplete" by name with SendMessage, and destroys
// itself when done, so it dies with its object. Hash keys are read regardless of case. A newer
// move/scale/rotate/fade tween starting on an object ends an older running one of the same kind.
// A test reads a tween's state from go.GetComponents<iTween>() and the overlay's alpha from
// iTween.CameraFadeAlpha.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutQuint, easeInSine, easeOutSine, easeInOutSine, easeInCirc, easeOutExpo, easeInBack, easeOutBack, easeOutBounce, easeOutElastic }
    public enum LoopType { none, loop, pingPong }

    // The tween's state: type "move", "scale", "rotate", "value", "audio" or "camerafade"; method
    // "to", "by" or "from"; tweenName from "name"; percentage is the progress of the current leg.
    public string type, method, tweenName;
    public float time = 1, delay, percentage;
    public EaseType easeType = EaseType.easeOutExpo;
    public LoopType loopType;
    public bool isRunning, isPaused, isDone;

    Hashtable args;
    float speed, clock;
    bool ignoreTimeScale, isLocal, reverse;
    Vector3 from, to, now, applied;
    AudioSource audioSource;
    static GameObject cameraFade;

    // ---- the calls the game makes ----
    public static Hashtable Hash(params object[] args)
    {
        if (args.Length % 2 != 0) { Debug.LogError("Tween Error: Hash requires an even number of arguments!"); return null; }
        var h = new Hashtable();
        for (int i = 0; i < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args) => Launch(target, args, "move", "to");
    public static void MoveBy(GameObject target, Hashtable args) => Launch(target, args, "move", "by");
    public static void MoveFrom(GameObject target, Hashtable args)
    {
        iTween t = Launch(target, args, "move", "from");
        if (t == null) return;
        // Jumps to the given point now and tweens back to where it was.
        t.to = t.isLocal ? target.transform.localPosition : target.transform.position;
        t.from = t.With(t.to);
        t.TweenApply(0);
    }
    public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, args, "scale", "to");
    public static void RotateTo(GameObject target, Hashtable args) => Launch(target, args, "rotate", "to");
    public static void RotateBy(GameObject target, Hashtable args) => Launch(target, args, "rotate", "by");
    public static void ValueTo(GameObject target, Hashtable args) => Launch(target, args, "value", "to");
    public static void AudioTo(GameObject target, Hashtable args) => Launch(target, args, "audio", "to");

    public static void Stop(GameObject target) => Stop(target, null);
    public static void Stop(GameObject target, string type)
    {
        if (target == null) return;
        foreach (iTween t in target.GetComponents<iTween>())
            if (type == null || string.Equals(t.type, type, StringComparison.OrdinalIgnoreCase)) t.Kill();
    }
    public static void StopByName(GameObject target, string name)
    {
        if (target == null) return;
        foreach (iTween t in target.GetComponents<iTween>()) if (t.tweenName == name) t.Kill();
    }
    public static void Pause(GameObject target)
    {
        if (target == null) return;
        foreach (iTween t in target.GetComponents<iTween>()) t.isPaused = true;
    }
    public static void Resume(GameObject target)
    {
        if (target == null) return;
        foreach (iTween t in target.GetComponents<iTween>()) t.isPaused = false;
    }

    // ---- camera fade: a full-screen GUITexture overlay whose alpha is tweened ----
    /// <summary>The camera-fade overlay's current alpha (0 when there is none).</summary>
    public static float CameraFadeAlpha => cameraFade != null ? cameraFade.GetComponent<GUITexture>().color.a : 0f;

    public static Texture2D CameraTexture(Color color)
    {
        // Screen-sized; nothing is drawn here, so the colour is kept in the name only.
        return new Texture2D(Screen.width, Screen.height) { name = "iTween Camera Fade " + color };
    }

    public static GameObject CameraFadeAdd(Color color)
    {
        if (cameraFade != null)
        {
            cameraFade.GetComponent<GUITexture>().texture = CameraTexture(color);
            return cameraFade;
        }
        cameraFade = new GameObject("iTween Camera Fade");
        var overlay = cameraFade.AddComponent<GUITexture>();
        overlay.texture = CameraTexture(color);
        overlay.color = new Color(0.5f, 0.5f, 0.5f, 0f);
        return cameraFade;
    }

    public static void CameraFadeTo(Hashtable args)
    {
        if (cameraFade == null) { Debug.LogError("iTween Error: You must first add a camera fade object with CameraFadeAdd() before attempting to use camera fading."); return; }
        Launch(cameraFade, args, "camerafade", "to");
    }

    /// <summary>Moves the overlay's alpha toward alpha: at once for time 0, else by deltaTime/time of the way.</summary>
    public static void FadeUpdate(GameObject target, float alpha, float time)
    {
        GUITexture overlay = target == null ? null : target.GetComponent<GUITexture>();
        if (overlay == null) return;
        Color c = overlay.color;
        c.a = time > 0 ? Mathf.Lerp(c.a, alpha, Time.deltaTime / time) : alpha;
        overlay.color = c;
    }

    // ---- one tween ----
    static iTween Launch(GameObject target, Hashtable hash, string type, string method)
    {
        if (target == null) return null;
        var a = new Hashtable();
        if (hash != null) foreach (DictionaryEntry e in hash) a[e.Key.ToString().ToLowerInvariant()] = e.Value;
        var t = target.AddComponent<iTween>();
        t.args = a;
        t.type = type;
        t.method = method;
        t.tweenName = a["name"] as string;
        if (a.Contains("time")) t.time = F(a["time"]);
        if (a.Contains("speed")) t.speed = F(a["speed"]);
        if (a.Contains("delay")) t.delay = F(a["delay"]);
        if (a["easetype"] is EaseType ease) t.easeType = ease;
        if (a["looptype"] is LoopType loop) t.loopType = loop;
        t.ignoreTimeScale = a["ignoretimescale"] is bool ignore && ignore;
        t.isLocal = a["islocal"] is bool local && local;
        return t;
    }

    static float F(object o) => Convert.ToSingle(o, System.Globalization.CultureInfo.InvariantCulture);

    Vector3 With(Vector3 v)
    {
        if (args.Contains("x")) v.x = F(args["x"]);
        if (args.Contains("y")) v.y = F(args["y"]);
        if (args.Contains("z")) v.z = F(args["z"]);
        return v;
    }

    static float Wrap(float a) { a %= 360f; return a > 180f ? a - 360f : a < -180f ? a + 360f : a; }

    void Update()
    {
        if (args == null) { Kill(); return; }   // a copy made by Instantiate: nothing to run
        if (isDone || isPaused) return;
        clock += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (!isRunning)
        {
            if (clock < delay) return;
            clock -= delay;
            if (!TweenBegin()) return;
        }
        float p = time > 0 ? Mathf.Clamp01(clock / time) : 1f;
        percentage = p;
        if (p < 1f)
        {
            TweenApply(Curve(easeType, reverse ? 1f - p : p));
            TweenSend("onupdate", type == "value" ? (object)now.x : null);
            return;
        }
        // The leg's end: its exact final value, then the callbacks.
        TweenApply(reverse ? 0f : 1f);
        TweenSend("onupdate", type == "value" ? (object)now.x : null);
        if (isDone) return;
        if (loopType == LoopType.none)
        {
            Kill();
            TweenSend("oncomplete", args["oncompleteparams"]);
            return;
        }
        clock = time > 0 ? clock - time : 0f;
        if (loopType == LoopType.pingPong) reverse = !reverse;
        else applied = from;
    }

    bool TweenBegin()
    {
        if (type != "value" && type != "audio")
            foreach (iTween other in GetComponents<iTween>())
                if (other != this && other.isRunning && other.type == type) other.Kill();
        isRunning = true;
        switch (type)
        {
            case "move":
                if (method == "to") { from = isLocal ? transform.localPosition : transform.position; to = With(from); }
                else if (method == "by") { from = applied = Vector3.zero; to = With(Vector3.zero); }
                break;   // "from": set when launched
            case "scale":
                from = transform.localScale; to = With(from);
                break;
            case "rotate":
                if (method == "by") { from = applied = Vector3.zero; to = With(Vector3.zero) * 360f; }
                else
                {
                    // Each angle takes the shorter way round.
                    from = isLocal ? transform.localEulerAngles : transform.eulerAngles;
                    Vector3 e = With(from);
                    to = from + new Vector3(Wrap(e.x - from.x), Wrap(e.y - from.y), Wrap(e.z - from.z));
                }
                break;
            case "value":
                from = new Vector3(F(args["from"]), 0, 0);
                to = new Vector3(F(args["to"]), 0, 0);
                break;
            case "audio":
                audioSource = args["audiosource"] as AudioSource ?? GetComponent<AudioSource>();
                if (audioSource == null) { Debug.LogError("iTween Error: AudioTo requires an AudioSource."); Kill(); return false; }
                from = new Vector3(audioSource.volume, 0, 0);
                to = new Vector3(args.Contains("volume") ? F(args["volume"]) : audioSource.volume, 0, 0);
                break;
            case "camerafade":
                from = new Vector3(GetComponent<GUITexture>().color.a, 0, 0);
                to = new Vector3(args.Contains("amount") ? F(args["amount"]) : from.x, 0, 0);
                break;
        }
        if (speed > 0) time = (to - from).magnitude / speed;
        TweenSend("onstart", null);
        return !isDone;
    }

    void TweenApply(float e)
    {
        now = e == 1f ? to : e == 0f ? from : from + (to - from) * e;
        switch (type)
        {
            case "move":
                if (method == "by") { transform.Translate(now - applied, Space.Self); applied = now; }
                else if (isLocal) transform.localPosition = now;
                else transform.position = now;
                break;
            case "scale":
                transform.localScale = now;
                break;
            case "rotate":
                if (method == "by") { transform.Rotate(now - applied, Space.Self); applied = now; }
                else if (isLocal) transform.localRotation = Quaternion.Euler(now);
                else transform.rotation = Quaternion.Euler(now);
                break;
            case "audio":
                if (audioSource != null) audioSource.volume = now.x;
                break;
            case "camerafade":
                GUITexture overlay = GetComponent<GUITexture>();
                Color c = overlay.color;
                c.a = now.x;
                overlay.color = c;
                break;
        }
    }

    void TweenSend(string key, object arg)
    {
        string fn = args[key] as string;
        if (string.IsNullOrEmpty(fn)) return;
        GameObject receiver = args[key + "target"] as GameObject ?? gameObject;
        if (receiver != null) receiver.SendMessage(fn, arg, SendMessageOptions.DontRequireReceiver);
    }

    void Kill()
    {
        isDone = true;
        isRunning = false;
        enabled = false;
        Destroy(this);
    }

    // ---- ease curves: the eased fraction for the time fraction t (0..1) ----
    static float Curve(EaseType e, float t)
    {
        const float s = 1.70158f, PI = Mathf.PI;
        switch (e)
        {
            case EaseType.easeInQuad: return t * t;
            case EaseType.easeOutQuad: return t * (2f - t);
            case EaseType.easeInOutQuad: return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
            case EaseType.easeInCubic: return t * t * t;
            case EaseType.easeOutQuint: { float u = 1f - t; return 1f - u * u * u * u * u; }
            case EaseType.easeInSine: return 1f - Mathf.Cos(t * PI / 2f);
            case EaseType.easeOutSine: return Mathf.Sin(t * PI / 2f);
            case EaseType.easeInOutSine: return -(Mathf.Cos(PI * t) - 1f) / 2f;
            case EaseType.easeInCirc: return 1f - Mathf.Sqrt(1f - t * t);
            case EaseType.easeOutExpo: return 1f - Mathf.Pow(2f, -10f * t);
            case EaseType.easeInBack: return t * t * ((s + 1f) * t - s);
            case EaseType.easeOutBack: { float u = t - 1f; return u * u * ((s + 1f) * u + s) + 1f; }
            case EaseType.easeOutElastic:
                {
                    const float period = 0.3f;
                    if (t <= 0f || t >= 1f) return t <= 0f ? 0f : 1f;
                    return Mathf.Pow(2f, -10f * t) * Mathf.Sin((t - period / 4f) * (2f * PI) / period) + 1f;
                }
            case EaseType.easeOutBounce:
                if (t < 1f / 2.75f) return 7.5625f * t * t;
                if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
                if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
                t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
            default: return t;   // linear
        }
    }
}
