// Stand-in for the effects package's XffectComponent: no rendering; it records whether it is active and its goals.
using System.Collections.Generic;
using UnityEngine;

namespace Xft
{
	public class XffectComponent : MonoBehaviour
	{
		public bool IsActive;
		public Dictionary<string, Transform> GravityGoals = new Dictionary<string, Transform>();
		public Dictionary<string, Transform> CollisionGoals = new Dictionary<string, Transform>();

		public void Active()
		{
			gameObject.SetActive(true);
			IsActive = true;
		}

		public void SetGravityGoal(Transform goal, string eflName)
		{
			GravityGoals[eflName] = goal;
		}

		public void SetCollisionGoalPos(Transform goal, string eflName)
		{
			CollisionGoals[eflName] = goal;
		}
	}
}
