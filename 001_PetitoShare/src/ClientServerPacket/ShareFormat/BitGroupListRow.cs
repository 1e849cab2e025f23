/*
 * Carries data as Int64 words grouped into rows tagged by GroupRowIndex, and turns the rows back
 * into one sequence. Both static methods first sort the given rows by GroupRowIndex, so rows may
 * arrive in any order. ToBleanList then passes each word, with chunkBlockSize, to
 * BitUtilConvert.ToList to build one bool list. ToLinearDataStorageWithEnable instead joins the
 * words in order and hands them to a LinearDataStorageWithEnable.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;

namespace Petito_Share.ClientServerPacket.ShareFormat
{
	/// <summary>
	/// auto gened class
	/// specific a kind of class to the indicated area
	/// </summary>
	[ProtoContract]
	public class BitGroupListRow
	{
		[ProtoMember(1)]
		public Int16 GroupRowIndex;														//현재 블럭이 위치에 대한 정보		
		private List<Int64> rowList;
		[ProtoMember(2)]
		public List<Int64> RowList 
		{ 
			get { return rowList ?? ( rowList = new List<Int64>() ); }
			set { rowList = value; }
		}

		static public List<bool> ToBleanList(List<BitGroupListRow> rowList, int chunkBlockSize)
		{
			// Sorting reorders the caller's list in place, and a null list throws here before
			// anything is built.
			rowList.Sort(delegate(BitGroupListRow left, BitGroupListRow right)
			{
				return left.GroupRowIndex.CompareTo(right.GroupRowIndex);
			});

			List<bool> iRetVal = new List<bool>();
			foreach( BitGroupListRow eachBitRow in rowList ) {
				foreach (Int64 eachBitList in eachBitRow.RowList)
				{
					BitUtilConvert.ToList(ref iRetVal, eachBitList, chunkBlockSize);
				}
			}
			return iRetVal;
		}	//ToBleanList


		static public LinearDataStorageWithEnable ToLinearDataStorageWithEnable(string storageNameTag, List<BitGroupListRow> rowList, int chunkBlockSize)
		{
			rowList.Sort(delegate(BitGroupListRow left, BitGroupListRow right)
			{
				return left.GroupRowIndex.CompareTo(right.GroupRowIndex);
			});

			List<Int64> retVal = new List<Int64>();
			foreach( BitGroupListRow eachBitRow in rowList ) {
				retVal.AddRange(eachBitRow.RowList);
			}

			LinearDataStorageWithEnable iRetVal= new LinearDataStorageWithEnable(storageNameTag, retVal, chunkBlockSize);
			return iRetVal;
		}	//ToLinearDataStorageWithEnable
	}
}
