public class CardSampleInfoManager { }
