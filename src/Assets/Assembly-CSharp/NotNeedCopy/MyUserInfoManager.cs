public class MyUserInfoManager { }
