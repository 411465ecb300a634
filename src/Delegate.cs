using UnityEngine;


/// <summary>
/// 无参数的无返回值 void GameEvent()
/// </summary>
public delegate void GameEvent();


/// <summary>
/// 一个参数的无返回. void GameEvent(T t);
/// </summary>
public delegate void GameEvent<T>(T t);


/// <summary>
/// 两个参数的无返回. void GameEvent(T1 t1, T2 t2);
/// </summary>
public delegate void GameEvent<T1, T2>(T1 t1, T2 t2);

/// <summary>
/// 三个参数的无返回. void GameEvent(T1 t1, T2 t2, T3 t3);
/// </summary>
public delegate void GameEvent<T1, T2, T3>( T1 t1, T2 t2, T3 t3 );


/// <summary>
/// 安卓sdk的无参数的无返回值 void AndroidSDKGameEvent()
/// </summary>
public delegate void AndroidSDKGameEvent();

/// <summary>
/// 登陆回调.
/// </summary>
public delegate void GameCenterSign(bool signed);
/// <summary>
/// 上传成就回调
/// </summary>
public delegate void UploadAchievement(bool success);

/// <summary>
/// 上传排行榜回调
/// </summary>
public delegate void UploadLeaderboard(bool success);

/// <summary>
/// 读取成就回调
/// </summary>
public delegate void AchievementLoad();
/// <summary>
/// 读取LeaderBoard回调
/// </summary>
public delegate void LeaderboardLoad();

/// <summary>
/// 安卓sdk的一个参数的无返回. void AndroidSDKGameEvent(T obj);
/// </summary>
public delegate void AndroidSDKGameEvent<T>(T obj);
