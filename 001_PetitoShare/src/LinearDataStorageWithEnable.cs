/*
 * Keeps one on/off flag per numeric ID by packing the flags into a list of longs, with chunkSize
 * bits used in each long. IDs run from 1 to chunkSize times the list length. Every query or update
 * first validates the ID, shifts it to a 0-based index and splits that index into a chunk position
 * and a one-bit mask. The constructor stores the caller's list reference itself, so SetEnable and
 * SetDisable change that list in place.
 */
using System;
using System.Collections.Generic;

namespace Petito_Share {
	public class LinearDataStorageWithEnable {

		public const Int32 FIRST_ID = 1;

		readonly Int32 chunkSize;
		readonly string storageNameTag;
		readonly Int32 limitMaxId;
		List<long> bitChunkList;

		//  - イラスト
		//  - SD
		//  - ヒロイン
		//  ... 今後複数の増やす場合がありえるので、コレクションシステムで使用するデータをひとくくりに管理したい

		public LinearDataStorageWithEnable(string stroageNameTag, List<long> chunkList, Int32 chunkSize) {
			this.storageNameTag = stroageNameTag;
			this.chunkSize = chunkSize;
			// Capacity comes from the list length: 3 chunks of 60 give IDs 1 to 180. A chunkSize
			// of 0 makes CalculateChunkCount divide by zero and throw.
			this.limitMaxId = chunkSize * chunkList.Count;
			this.bitChunkList = chunkList;

			int chunkCount = CalculateChunkCount(limitMaxId, chunkSize);
			if (chunkCount != chunkList.Count) { throw new ShareUserGameDataFormatException(string.Format("LinearDataStorageWithEnable.LinearDataStorageWithEnable, invalid chunk, stroage : {0}, {1}/{2}", storageNameTag, chunkCount, chunkList.Count)); }
		}

		// 保存データの最大指定数
		public Int32 LimitMaxId { get { return limitMaxId; } }

		// 保存値の最大数
		public int MaxStroageCount { get { return limitMaxId; } }

		public void SetEnable(Int32 id) {
			// 有効かどうか
			if (!IsValidId(id)) { throw new ShareUserGameDataFormatException(string.Format("LinearDataStorageWithEnable.SetEnable, stroage : {0}, invalid id : {1}", storageNameTag, id)); }

			// idからindexに
			int index = GetIdToIndex(id);
			// indexからチャンクIndexを決める
			int chunk_index = CalculateChunkIndex(index, chunkSize);
			// フィールドを決める
			long field = CalculateField(index, chunkSize);

			// The OR sets only this bit, so enabling an ID that is already on changes nothing.
			bitChunkList[chunk_index] = (bitChunkList[chunk_index] | field);
		}

		public void SetDisable(Int32 id) {
			// 有効かどうか
			if (!IsValidId(id)) { throw new ShareUserGameDataFormatException(string.Format("LinearDataStorageWithEnable.SetDisable, stroage : {0}, invalid id : {1}", storageNameTag, id)); }

			// idからindexに
			int index = GetIdToIndex(id);
			// indexからチャンクIndexを決める
			int chunk_index = CalculateChunkIndex(index, chunkSize);
			// フィールドを決める
			long field = CalculateField(index, chunkSize);

			// すでに無効
			if (field != (bitChunkList[chunk_index] & field)) { return; }
			// XOR is used to clear the bit. It is only reached when the check above found the bit
			// set; without that check, XOR would switch a disabled ID on.
			bitChunkList[chunk_index] = (bitChunkList[chunk_index] ^ field);
		}


		public bool IsEnable(Int32 id) {
			if (!IsValidId(id)) { throw new ShareUserGameDataFormatException(string.Format("LinearDataStorageWithEnable.IsEnable, stroage : {0}, invalid id : {1}", storageNameTag, id)); }

			// idからindexに
			int index = GetIdToIndex(id);
			// indexからチャンクIndexを決める
			int chunk_index = CalculateChunkIndex(index, chunkSize);
			// フィールドを決める
			long field = CalculateField(index, chunkSize);

			// 有効
			if (field == (bitChunkList[chunk_index] & field)) { return true; }
			return false;
		}

		// // // わかりやすくするためのIDを内部で連番状態に処理できるよう補正しています // // // // // // // // // // // // 
		public bool IsValidId(Int32 id) {
			// Valid IDs are 1 to limitMaxId inclusive. With an empty chunk list, limitMaxId is 0
			// and every ID fails.
			if (1 > id || limitMaxId < id) { return false; }// id補正している ( 1がスタートのidを、0スタートに持っていくためのもの )
			return true;
		}
		// // // わかりやすくするためのIDを内部で連番状態に処理できるよう補正しています // // // // // // // // // // // // 
		// チャンクで保存するのだが自国分足りないところに対して足す
		private static int CalculateChunkCount(int max_field, int chunk_size) {
			// This is ceiling division: 130 fields at 60 per chunk give 2 with remainder 10, so 3
			// chunks.
			int chunk_count = max_field / chunk_size;
			if (0 < (max_field % chunk_size)) { chunk_count++; }

			return chunk_count;
		}
		// 評価チャンク数 = 保存可能数 / 1チャンク内保存数
		// 超過チャンク数 = 保存可能数 % 1チャンク内保存数
		// 必要チャンク数 = 評価チャンク数 +  超過チャンク数 // ( Ceil(2.8) == 3  Floart(2.8) == 2 みたいな処理して上げればいいか
		// ※アクセスは０からなのでそこまで考慮してCalucurateChunkCountを作る

		// // // わかりやすくするためのIDを内部で連番状態に処理できるよう補正しています // // // // // // // // // // // // 
		private static int GetIdToIndex(int id) {
			return id - 1;
		}
		// // // わかりやすくするためのIDを内部で連番状態に処理できるよう補正しています // // // // // // // // // // // // 

		// 何番目のチャンクかを割り出す。
		private static int CalculateChunkIndex(int index, int chunk_size) {
			return index / chunk_size;
		}

		// その保存ビット番号がチャンクの内の何ビット目化を割り出す。
		private static long CalculateField(int index, int chunk_size) {
			// Worked example: ID 126 becomes index 125, which gives chunk 125 / 60 = 2 and bit 125
			// % 60 = 5, so the mask is 1L << 5 = 32.
			int field_index = index % chunk_size;
			return 1L << (field_index);
		}
	}
}
