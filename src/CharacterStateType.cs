using UnityEngine;

/// <summary>
/// 角色的跑动类型（常规，曲线）
/// </summary>
public enum CharacterStateType {
	/// <summary>
	/// Character run modes: regular, spline and path.
	/// </summary>
	Running, SplineRun, PathRun
}
