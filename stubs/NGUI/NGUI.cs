// Stand-in for the NGUI widgets that the game uses: a label's text, a slider's value, and tweens
// that note the direction last played. Nothing is drawn or animated.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text;
}

public class UISlider : MonoBehaviour
{
    public float value;
}

public class UITweener : MonoBehaviour
{
    public string direction = "none";

    public void PlayForward()
    {
        direction = "forward";
    }

    public void PlayReverse()
    {
        direction = "reverse";
    }
}

public class TweenPosition : UITweener
{
}

public class TweenAlpha : UITweener
{
}
