public class MyUIScrollView : UIScrollView { }
