/*
 * Handles three notice commands that arrive through an EventCommunicator: fetch the notice list,
 * fetch one notice image, and set or clear a don't-show-again mark. Handle_Dispose must undo
 * Handle_Regist on the same communicator. The list fetch downloads an XML file with a random query
 * key and picks the node for the running platform. When asked, it filters out notices marked for
 * today, then sorts the rest and passes them to a stored callback. Every failure, including a
 * 30-second timeout, calls back with null.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using OwlLibForUnity.EventUtil;
using UnityEngine;
using Petito_Share;

public class Notice_CL : CL_Component_Base
{
	public override void Handle_Regist(EventCommunicator communicator)
	{
		communicator.Regist<Notice_GetList>(this.Handle);
		communicator.Regist<Notice_GetImage>(this.Handle);
		communicator.Regist<Notice_DontShowAgain>(this.Handle);
	}

	public override void Handle_Dispose(EventCommunicator communicator)
	{
		communicator.UnRegist<Notice_GetList>(this.Handle);
		communicator.UnRegist<Notice_GetImage>(this.Handle);
		communicator.UnRegist<Notice_DontShowAgain>(this.Handle);
	}

	// =================================================================== //
	// Detail Handle
	// =================================================================== //	
	private void Handle(Notice_GetList command)
	{
		// Stored in a field, so a later Notice_GetList replaces the callback that any fetch still
		// running will call.
		Action_NoticeDatas = command.action;
		StartCoroutine(Get_Notice_List(command.IsDontShow_Enable));
	}

	private IEnumerator Get_Notice_List(bool IsDontShow_Enable)
	{
		Debug.Log("Get_Notice_List : " + DataBox.url_Server_Localizing);
		string url = DataBox.url_Server_Localizing.Path_Combine("Notice/notice.cfg");
		// Unity에서 목록은 캐쉬처리가 된다고 한다. 그러므로, 목록이 변경될 때마다 URL이 달라져야 한다.
		// 같은 이유로, 서버에서도 목록을 요청할때는 Random URL를 만들지 말고, http header에 Cashe처리가 되지 않도록 헤더를 만들어서 오도록 해야한다.
		url = string.Format ("{0}{1}{2:D4}", url, "?key=", Random.Range (0, 10000));

		Debug.Log("Get_Notice_List : " + url);

		float timer = 0;
		WWW www_notice = new WWW(url);

		while(!www_notice.isDone && string.IsNullOrEmpty(www_notice.error))
		{
			timer = timer + Time.deltaTime;
			// Counts scaled frame time, so with Time.timeScale at 0 the 30-second limit never
			// triggers.
			if (30 < timer) {
				www_notice.Dispose();
				Action_NoticeDatas(null);
				yield break;
			}
			yield return null;
		}

		if(www_notice.error != null)
		{
			www_notice.Dispose();
			Action_NoticeDatas(null);
			yield break;
		}	
		
		string notice_text = www_notice.text;
		www_notice.Dispose();

		List<Notice_Data> List_Notice = new List<Notice_Data>();
		
		try 
		{
			XmlDocument xmlDoc = new XmlDocument();
			// With no resolver, external entities and DTDs named in the file are not fetched.
			xmlDoc.XmlResolver = null;
			xmlDoc.LoadXml(notice_text);

			// Android reads aos_list and iOS reads ios_list; any other device falls back to plain
			// _list.
			string list_name = "_list";
			switch(DataBox.Get_DeviceCode())
			{
				case Petito_Enum.DeviceTypes.ANDROID:
					list_name = "aos" + list_name;
					break;
				case Petito_Enum.DeviceTypes.IOS:
					list_name = "ios" + list_name;
					break;
			}
			
			Debug.Log(list_name);

			XmlNode Nodes_Notice = xmlDoc.SelectSingleNode("//" + list_name);							// 속성이 있는 구성이라 InnerText사용안됨.

			if ( Nodes_Notice ==  null )
			{
				Debug.LogError( "Notice list not exist to file.");
				Action_NoticeDatas(null);
				yield break;
			}
			
			// Each child needs no and renewal_key attributes, plus link and file_name when it is
			// kept. A missing attribute throws into the catch, and the whole list then fails with
			// null.
			for(int i = 0 ; i < Nodes_Notice.ChildNodes.Count ; i++)
			{
				string _no = Nodes_Notice.ChildNodes.Item(i).Attributes.GetNamedItem("no").Value;
				string _key = Nodes_Notice.ChildNodes.Item(i).Attributes.GetNamedItem("renewal_key").Value;
				
				// With the flag off, every notice is kept. With it on, only notices without
				// today's mark for their renewal key are kept.
				if (IsDontShow_Enable == false || IsNoticeRenewal(_no, _key) == true)
				{
					Debug.Log(_no + ", " + _key);
					string _link = Nodes_Notice.ChildNodes.Item(i).Attributes.GetNamedItem("link").Value;
					string _filename = Nodes_Notice.ChildNodes.Item(i).Attributes.GetNamedItem("file_name").Value;

					Notice_Data data;
					data.no = _no;
					data.key = _key;
					data.link = _link;
					data.file_name = _filename;

					List_Notice.Add(data);
				}
			}

		}
		catch(System.Exception e)
		{
			Debug.LogWarning("Notice XmlException! Can't we done work for make notice list.");
			
			string text = string.Empty;
			foreach (char str in e.StackTrace)
			{
				text += str;	
			}
			Debug.LogWarning(text);
			
			Action_NoticeDatas(null);
			yield break;
		}

		List_Notice.Sort(delegate (Notice_Data x, Notice_Data y)// 게임에서, 오름차순 정렬
		                 {
			// Sorts as strings, not numbers, so "10" comes before "9".
			return x.no.CompareTo(y.no);
		});

		Action_NoticeDatas(List_Notice);
	}

	private bool IsNoticeRenewal(string slot, string key)
	{
		slot = string.Format("notice_old_{0}", slot);
		// The date suffix makes a mark last one day. A notice hidden today fails this match
		// tomorrow and shows again, as it also does under a new renewal key.
		key = key + "_" + System.DateTime.Today.ToShortDateString();
		// The "-" default means a notice that was never marked always counts as renewed.
		string value = PlayerPrefs.GetString(slot, "-");
		return key.Equals(value) == false;
	}

	private void Handle(Notice_GetImage command)
	{
		StartCoroutine(GetImage(command.action, command.filename));
	}

	private IEnumerator GetImage(System.Action<Sprite> action_result, string filename)
	{
		string url = DataBox.url_Server_Localizing.Path_Combine("Notice/" + filename);
		// Unity에서 목록은 캐쉬처리가 된다고 한다. 그러므로, 목록이 변경될 때마다 URL이 달라져야 한다.
		// 같은 이유로, 서버에서도 목록을 요청할때는 Random URL를 만들지 말고, http header에 Cashe처리가 되지 않도록 헤더를 만들어서 오도록 해야한다.
		url = string.Format ("{0}{1}{2:D4}", url, "?key=", Random.Range (0, 10000));

		Debug.Log("Notice url : " + url);

		float timer = 0;
		WWW www_image = new WWW(url);
		
		while(!www_image.isDone && string.IsNullOrEmpty(www_image.error))
		{
			timer = timer + Time.deltaTime;
			if (30 < timer) {
				www_image.Dispose();
				action_result(null);
				yield break;
			}
			yield return null;
		}		

		if(!string.IsNullOrEmpty(www_image.error))
		{
			www_image.Dispose();
			action_result(null);
			yield break;
		}

		Sprite sprite = www_image.texture.toSprite();
		www_image.Dispose();
		action_result(sprite);
	}

	private void Handle(Notice_DontShowAgain command)
	{
		// Writes the same slot and key format that IsNoticeRenewal compares against, so the two
		// must change together.
		if (command.IsSet == true)
		{
			string slot = string.Format("notice_old_{0}", command.slot);
			string key = command.key + "_" + System.DateTime.Today.ToShortDateString();
			PlayerPrefs.SetString(slot, key);
		}
		else
		{
			string slot = string.Format("notice_old_{0}", command.slot);
			// Clearing removes the mark whatever its date or key.
			PlayerPrefs.DeleteKey(slot);
		}
	}

	// =================================================================== //
	// Command, Message
	// =================================================================== //		
	public class Notice_GetList : EventCommandObject<Notice_GetList>
	{
		public System.Action<List<Notice_Data>> action;
		public bool IsDontShow_Enable;
		
		public Notice_GetList(System.Action<List<Notice_Data>> _action, bool _IsDontShow_Enable )
		{
			action = _action;
			IsDontShow_Enable = _IsDontShow_Enable;
		}
	}

	public class Notice_GetImage : EventCommandObject<Notice_GetImage>
	{
		public System.Action<UnityEngine.Sprite> action;
		public string filename;
		
		public Notice_GetImage(System.Action<Sprite> _action, string _filename)
		{
			action = _action;
			filename = _filename;
		}
	}

	public class Notice_DontShowAgain : EventCommandObject<Notice_DontShowAgain>
	{
		public string slot;
		public string key;
		public bool IsSet;
		
		public Notice_DontShowAgain(string _slot, string _key, bool _IsSet)
		{
			slot = _slot;
			key = _key;
			IsSet = _IsSet;
		}
	}

	// =================================================================== //
	// value, variable
	// =================================================================== //		

	private System.Action<List<Notice_Data>> Action_NoticeDatas;

	/// <summary>
	/// Plain value struct; Get_Notice_List assigns all four fields before adding it to the list.
	/// </summary>
	public struct Notice_Data
	{
		public string no;
		public string key;
		public string link;
		public string file_name;
	}
}
