public class CardDetailInfoManager { }
