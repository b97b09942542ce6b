/*
 * Holds one shared map from forum id to forum info, reached through the static instance.
 */
using System.Collections.Generic;

public class ForumManager
{
    public static ForumManager sInstance = new ForumManager();

    /// <summary>
    /// 论坛列表 (论坛id - 论坛信息)
    /// </summary>
    public Dictionary<string, ForumInfoClass> forumList = new Dictionary<string, ForumInfoClass>();
}
