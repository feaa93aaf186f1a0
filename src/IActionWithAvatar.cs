using System;
using UnityEngine;

/// <summary>
/// アバターに特定の動作（汗を流す顔をする等）をさせるための共通のインターフェイス。
/// </summary>
public interface IActionWithAvatar
{
  /// <summary>
  /// このアバターに対してこの動作が可能かどうか。
  /// 可能の場合、そのまま実行してよい状態であること。
  /// （アバターの移動中などの条件が足りていない可能性を考えておく）
  /// </summary>
  /// <param name="in_avatarModelRoot">対象となる3Dモデル</param>
  bool IsExecuteWithAvatar( AvatarModelRoot in_avatarModelRoot );

  /// <summary>
  /// このアバターに対してこのアニメーションを再生する。
  /// アニメーションの終了時には必ずin_onAnimationEndedを呼び出すこと。
  /// </summary>
  /// <param name="in_avatarModelRoot">対象となる3Dモデル</param>
  /// <param name="in_onAnimationEnded">アニメーションの終了時に呼び出す関数</param>
  void PlayActionWithAvatar( AvatarModelRoot in_avatarModelRoot, Action in_onAnimationEnded );

  /// <summary>
  /// 複数人処理する場合に、同じ処理中に次の処理を始めてよいかどうか
  /// 通常はfalseで良い。
  /// 例えば、「ぼーっとする」処理を行いつつ、「お辞儀」の処理を行える用にしたい場合は
  /// 「ぼーっとする」処理側はtrueを返すようにする。
  /// （この間に行われる「お辞儀」でのresourcesPathの取得は、「ぼーっとする」処理中の
  /// ままの呼び出しとなる。）
  /// </summary>
  /// <returns><c>true</c> この処理が続いていてかつ処理を続けるなら true, <c>false</c>処理を続けないならfalse </returns>
  bool IsActionContinue(); 

  /// <summary>
  /// このアクション中に使用したリソースのパスを返す。
  /// 使用リソースの解放時に行う。
  /// </summary>
  /// <param name="ref_path">このアクション中に使用するリソースのパス</param>
  void GetActionResourcesPath( ref AvatarDefine.DIRECTION ref_direction, ref string ref_path );   

  /// <summary>
  /// アバターのドローオーダーを引数の分変更する。
  /// </summary>
  void OnChangeDrawOrder( int in_baseOrder );

  /// <summary>
  /// アバターのドローオーダーをアクション前に戻す。
  /// </summary>
  void OnChangeDrawOrderToOriginal();

  /// <summary>
  /// アクション（アニメーションを含む）が終了したときのメソッド。
  /// </summary>
  void OnActionEnded();


  /// <summary>
  /// アニメーションの再生と停止を制御するように
  /// </summary>
  /// <param name="in_isPlay">trueで再生、falseで停止</param>
  void OnPlayOrStopAnimation( bool in_isPlay );


  /// <summary>
  /// アニメーション中のもあってもなくても、生きているアバターが行っている
  /// 動作を中断させる用のメソッド。
  /// 戦闘エフェクトや特定のアニメーションに割り込んで別の動作をすることがあるが、
  /// その場合はここで呼ばれるメソッドで各アバターの処理を止める。
  /// </summary>
  void OnBreakAnimation( float in_interval = 1.0f );
}
