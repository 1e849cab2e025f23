/*
 * Builds the rotating loading lines and the numbered messages shown while loading and updating,
 * chosen by the user's localizing server code. Both properties call Initialize lazily on first
 * access, so UserInfo must already report the server code before either is read. Codes 1 and 2
 * load the same Korean texts and code 3 loads Japanese ones. Any other code leaves both
 * collections empty for good, because the flag is already set.
 */
using System.Collections.Generic;

public class StringIncluded
{
	public static List<string> UpdateStrings
	{
		get
		{
			// Returns the shared list itself, so a change made by one caller is seen by every
			// later reader.
			if (!StringIncluded.initialized)
			{
				StringIncluded.Initialize();
			}
			return StringIncluded.updateStrings;
		}
	}

	public static Dictionary<int, string> Strings
	{
		get
		{
			if (!StringIncluded.initialized)
			{
				StringIncluded.Initialize();
			}
			return StringIncluded.strings;
		}
	}

	public static void Initialize()
	{
		// Initialize must run only once. A second call appends the loading lines again and then
		// throws ArgumentException when Dictionary.Add meets key 1.
		StringIncluded.initialized = true;
		int user_LocalizingServerCode = UserInfo.Get_User_LocalizingServerCode();
		if (user_LocalizingServerCode == 1)
		{
			StringIncluded.updateStrings.Add("미네아와 식사 준비 중..");
			StringIncluded.updateStrings.Add("코벤트와 저택 청소 중..");
			StringIncluded.updateStrings.Add("로지 연구실 훔쳐보는 중..");
			StringIncluded.updateStrings.Add("페티토에게 혼나는 중..");
			StringIncluded.updateStrings.Add("미네아와 홍차 타는 중..");
			StringIncluded.updateStrings.Add("코벤트와 빨래 너는 중..");
			StringIncluded.updateStrings.Add("로지와 정원에 물 주는 중..");
			StringIncluded.updateStrings.Add("몰래 페티토 쫓아다니는 중..");
			StringIncluded.updateStrings.Add("미네아와 코벤트와 설거지하는 중..");
			StringIncluded.updateStrings.Add("로지와 책 읽는 중..");
			StringIncluded.updateStrings.Add("페티토와 눈싸움하는 중..");
			// Key 1 is a format string: {0} takes a file count and {1} a size in megabytes, for
			// example 12 files and 35 MB.
			StringIncluded.strings.Add(1, "콘텐츠를 다운로드 받습니다.\nWi-Fi가 아닐 경우\n데이터 요금이 발생할 수 있습니다.\n확인 버튼을 누르면 다운로드를 시작합니다.\n({0}개 파일 {1}MB)");
			StringIncluded.strings.Add(2, "확인");
			StringIncluded.strings.Add(3, "클라이언트 업데이트가 필요합니다. 스토어로 연결됩니다.");
			StringIncluded.strings.Add(4, "문의하기");
			StringIncluded.strings.Add(5, "게임더보기");
			StringIncluded.strings.Add(6, "일시적인 네트워크 오류입니다. 문제가 반복되면 문의해주세요.");
			return;
		}
		if (user_LocalizingServerCode == 2)
		{
			StringIncluded.updateStrings.Add("미네아와 식사 준비 중..");
			StringIncluded.updateStrings.Add("코벤트와 저택 청소 중..");
			StringIncluded.updateStrings.Add("로지 연구실 훔쳐보는 중..");
			StringIncluded.updateStrings.Add("페티토에게 혼나는 중..");
			StringIncluded.updateStrings.Add("미네아와 홍차 타는 중..");
			StringIncluded.updateStrings.Add("코벤트와 빨래 너는 중..");
			StringIncluded.updateStrings.Add("로지와 정원에 물 주는 중..");
			StringIncluded.updateStrings.Add("몰래 페티토 쫓아다니는 중..");
			StringIncluded.updateStrings.Add("미네아와 코벤트와 설거지하는 중..");
			StringIncluded.updateStrings.Add("로지와 책 읽는 중..");
			StringIncluded.updateStrings.Add("페티토와 눈싸움하는 중..");
			StringIncluded.strings.Add(1, "콘텐츠를 다운로드 받습니다.\nWi-Fi가 아닐 경우\n데이터 요금이 발생할 수 있습니다.\n확인 버튼을 누르면 다운로드를 시작합니다.\n({0}개 파일 {1}MB)");
			StringIncluded.strings.Add(2, "확인");
			StringIncluded.strings.Add(3, "클라이언트 업데이트가 필요합니다. 스토어로 연결됩니다.");
			StringIncluded.strings.Add(4, "문의하기");
			StringIncluded.strings.Add(5, "게임더보기");
			StringIncluded.strings.Add(6, "일시적인 네트워크 오류입니다. 문제가 반복되면 문의해주세요.");
			return;
		}
		if (user_LocalizingServerCode != 3)
		{
			return;
		}
		// The Japanese set repeats one line eleven times, so it has the same count as the Korean
		// set.
		StringIncluded.updateStrings.Add("ロード中");
		StringIncluded.updateStrings.Add("ロード中");
		StringIncluded.updateStrings.Add("ロード中");
		StringIncluded.updateStrings.Add("ロード中");
		StringIncluded.updateStrings.Add("ロード中");
		StringIncluded.updateStrings.Add("ロード中");
		StringIncluded.updateStrings.Add("ロード中");
		StringIncluded.updateStrings.Add("ロード中");
		StringIncluded.updateStrings.Add("ロード中");
		StringIncluded.updateStrings.Add("ロード中");
		StringIncluded.updateStrings.Add("ロード中");
		StringIncluded.strings.Add(1, "コンテンツをダウンロードします。\nWi-Fi環境ではない場合、\nデータ料金が発生することになります。\n確認ボタンを押すとダウンロードが始まります。\n({0}個のファイル {1}MB)");
		StringIncluded.strings.Add(2, "OK");
		StringIncluded.strings.Add(3, "クライアントのアップデートが必要です。ストアに移動します。");
		StringIncluded.strings.Add(4, "問い合わせ");
		StringIncluded.strings.Add(5, "他のゲーム");
		StringIncluded.strings.Add(6, "ネットワークエラーです。繰り返しエラーが出る場合はお問い合わせください。");
	}

	private static bool initialized;

	private static List<string> updateStrings = new List<string>();

	private static Dictionary<int, string> strings = new Dictionary<int, string>();
}
