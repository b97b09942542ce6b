public class ForumManager { }
