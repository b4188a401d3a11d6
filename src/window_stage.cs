using UnityEngine;

/// <summary>
/// タイトルのステージ窓
/// </summary>
public class window_stage : MonoBehaviour {
  public string stage_num;						//ステージのシーン名（ハイスコアの保存名）
  public bool enable = true;						//選択可能
}
