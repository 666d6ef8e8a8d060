/*
 * Sums member scores, skipping null entries. The team lives only when all members pass if
 * liveAtAll is set, otherwise when any member passes.
 */
using System;
using UnityEngine;

[Serializable]
public class Team {
	public string name;
	public Member[] members;
	public bool liveAtAll;

	public float sum {
		get{
			float sum = 0;
			foreach(Member m in members){
				if(m == null) continue;
				sum += m.GetScore();
			}
			return sum;
		}
		private set{}
	}
	
	public bool live {
		get{
			// The seed decides the empty case: with no members, liveAtAll true counts as live and
			// false counts as dead.
			bool live = liveAtAll;
			foreach(Member m in members){
				if(m == null) continue;

				if(liveAtAll){
					live &= m.GetPass();
				}else{
					live |= m.GetPass();
				}
			}
			return live;
		}
		private set{}
	}
	
	public override string ToString(){
		return string.Format ("[Team: sum={0}, live={1}]", sum, live);
	}
}
