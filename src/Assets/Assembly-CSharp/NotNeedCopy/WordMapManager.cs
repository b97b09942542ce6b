public class WordMapManager { }
