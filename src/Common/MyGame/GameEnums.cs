public enum WindowManagerState { }
public enum TipManagerState { }
public enum CardType { none }
public enum TipImageType { }
public enum NoticeType { }
public enum DownloadImageType { }
public enum UserType { }
public enum RefreshState { }
public enum UserSampleInfoShowType { }
public enum PartVersion { }
public enum assetbundleType { }
public enum ShareTypeManager { }
