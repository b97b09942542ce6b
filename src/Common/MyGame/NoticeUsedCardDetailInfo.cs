/// <summary>
/// Links a notice to a card id, an author id and a reply.
/// </summary>
public class NoticeUsedCardDetailInfo
{
	public string id = string.Empty;

	public string authorId = string.Empty;

	public ReplyInfoClass tempNoticeInfo;
}
