public class AllTempData { }
