/*
 * Static string-keyed event bus: each message type maps to a multicast delegate, listeners are
 * combined with += and removed with -=, and DispatchMessage calls every listener for a type with
 * one MessageEntity. The dictionary is static, so entries outlive scene loads until
 * ClearMsgListener runs.
 */
using System.Collections.Generic;
using UnityEngine;

public class MessageCenter : MonoBehaviour {
	public delegate void DelMessageDelivery(MessageEntity msgEntity);

	//效果： 把多个具有相同签名和返回类型的函数关联到一个委托
	//任何接受委托的地方都可以用某种特定的方式来响应操作委托 
	private static Dictionary<string, DelMessageDelivery> _dicMessage = new Dictionary<string, DelMessageDelivery>();
	/// <summary>
	/// 消息中心添加信息监听
	/// </summary>
	/// <param name="messageType"></param>
	/// <param name="handler"></param>
	public static void AddMsgListener(string messageType, DelMessageDelivery handler){

		if (!_dicMessage.ContainsKey (messageType)) {
			_dicMessage.Add (messageType, null);

		} 
		// Adding the same handler twice makes it run twice per dispatch.
		_dicMessage [messageType] += handler;
	}
	/// <summary>
	/// 从信息中心移除监听
	/// </summary>
	/// <param name="messageType"></param>
	/// <param name="handler"></param>
	public static void RemoveMsgListener(string messageType,DelMessageDelivery handler){

		if (_dicMessage.ContainsKey (messageType)) {
			// Removing the last handler leaves a null entry, which DispatchMessage skips.
			_dicMessage [messageType] -= handler;
		}
	}
	/// <summary>
	/// 从信息中心移除所有
	/// </summary>
	public static void ClearMsgListener(){
		if (_dicMessage != null) {
			_dicMessage.Clear ();
		}
	}
	/// <summary>
	/// 信息中心派发信息
	/// </summary>
	/// <param name="messageType"></param>
	/// <param name="msgEntity"></param>
	public static void DispatchMessage(string messageType, MessageEntity msgEntity = null){
		if (string.IsNullOrEmpty (messageType)) {
			return;
		}
		DelMessageDelivery handler;
		if (_dicMessage.TryGetValue (messageType, out handler)) {
			if (handler != null) {
				handler(msgEntity);
			}
		}
	}
}

public class MessageEntity
{
	public string Key;
	public object[] Value;
	
	public MessageEntity(string key = null, params object[] obj)
	{
		Key = key;
		// With no extra arguments Value stays null rather than an empty array.
		if(obj.Length >0)
			Value = obj;
	}
}
