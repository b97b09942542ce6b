// Stand-in for NGUI (Tasharen's UI kit): shell types, filled by the NGUI stand-in's files.
using UnityEngine;
public class UIRect : MonoBehaviour { }
public class UIWidget : UIRect { }
public class UIBasicSprite : UIWidget { }
public class UISprite : UIBasicSprite { }
public class UITexture : UIBasicSprite { }
public class UILabel : UIWidget { }
public class UIPanel : UIRect { }
public class UIWidgetContainer : MonoBehaviour { }
public class UIGrid : UIWidgetContainer { }
public class UITable : UIWidgetContainer { }
public class UIScrollView : MonoBehaviour { }
public class UIWrapContent : MonoBehaviour { }
public class UICenterOnChild : MonoBehaviour { }
public class UIDragScrollView : MonoBehaviour { }
public class UIButtonColor : UIWidgetContainer { }
public class UIButton : UIButtonColor { }
public class UIEventListener : MonoBehaviour { public delegate void VoidDelegate(GameObject go); }
public class UIInput : MonoBehaviour { }
public class UIProgressBar : UIWidgetContainer { }
public class UISlider : UIProgressBar { }
public class UIAnchor : MonoBehaviour { }
public class UITweener : MonoBehaviour { }
public class TweenPosition : UITweener { }
public class TweenRotation : UITweener { }
public class TweenScale : UITweener { }
public class TweenAlpha : UITweener { }
