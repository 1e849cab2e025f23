/*
 * Returns a result code and a map of int pairs over protobuf-net under tags 1 and 2. The map
 * getter creates an empty map when none is set, so reads never return null.
 */
using ProtoBuf;
using System.Collections.Generic;

namespace Petito_Share.ClientServerPacket.ToClient
{
	/// <summary>
	/// auto gened class
	/// specific a kind of class to the indicated area
	/// </summary>
	[ProtoContract]
	public class UserStageScoreResponse : IToClientPacketBase
	{
		/// <summary>
		/// These four values equal the same-named ErrorNumbers entries, so changing one in either
		/// enum puts the two out of step.
		/// </summary>
		public enum Results {
			SUCCESS 								= 0, 	//성공			
			UNKOWN_FAILED 							= 50,	//실패 알수 없음			
			INVALID_INPUT_PARAMMETER 				= 1000,	//파라미터 이상			
			NOT_SUPPORT_SHARE_LOGIC_VERSION			= 100,	//버전이상			
		}

		private Dictionary<int, int> userStageList;
		[ProtoMember(1)]
		public int ResultNumber { get; set; }	
		[ProtoMember(2)]
		public Dictionary<int, int> UserStageList
		{
			get { return userStageList ?? (userStageList = new Dictionary<int, int>()); }
			set { userStageList = value; }
		}
	}
}
