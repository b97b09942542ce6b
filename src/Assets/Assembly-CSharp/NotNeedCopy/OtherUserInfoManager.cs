public class OtherUserInfoManager { }
