public class MyUIWrapContent : UIWrapContent { }
