/*
 * Touch callbacks that receive the finger id and position when a touch begins and ends.
 */
using UnityEngine;

namespace ETHotfix
{
	public interface ITouchW
	{
		void TouchBegan(int _fingerId,Vector3 pos);
		void TouchEnd(int _fingerId,Vector3 pos);
	}
}
