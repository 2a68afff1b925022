// Stand-in for the achievements service of the platform account: records progress as the guest achievements do.
using FenbeTec;

public class AccountAchievements : GuestAchievements { }
