/// <summary>
/// Lists why a rewarded video is watched; implicit values run 0 through 8.
/// </summary>
public enum RewardVideoADType//看视频的类型
{
    SkipLevel,
    GetCoin,
    UnLockSkin,
    UnLockWeapon,
    DoubleCoin,
    /// <summary>
    /// 观看视频免费
    /// </summary>
    WatchGetCoin,
    TryCar,
    UpGradeCar,
    UnLockEnv
}
