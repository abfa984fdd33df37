namespace Server1
{
    /// <summary>
    /// Values are implicit from None at 0, so a default field means no popup; Max (15) is the count
    /// and new types go before it.
    /// </summary>
    public enum eSystemPopupType
    {
        None,           // 기본 노팝업
        Custom,         // 커스텀 팝업
        Notice,         // 일반적인 공지 팝업.
        MustUpdate,     // 필수 업데이트 팝업.
        ShallUpdate,    // 업데이트를 권장하는 팝업.
        ErrorConnectToServer,// 서버 연결에 실패했습니다 팝업.
        RetryConnectToServer,// 서버에 연결할 수 없습니다. 재시도 하시겠습니까?
        CriticalError,       // 치명적인 에러 발생 후 강제 종료.
        NeedToReLogin,       // 로그인 오류. 다시 로그인을 시도할 필요가 있을 때의 팝업.
        Block,               // 계정 차단
        Lock,                // 계정 잠금
        ABDownload,          // 에셋번들 다운로드
        NoticeServerError,   // 게임서버 점검 및 DB 에러 발생
        NewDownload,         // 앱버전 갱신으로 인한 재다운로드
        GameQuit,           // 게임실행창을 종료. Confirm버튼만 존재
        Max,
    }

    public enum eSystemOS
    {
        Android,
        iOS,
        Window,
        Mac,
    }

    public enum eMarketType
    {
        GooglePlay,
        AppStore,
        OneStore,
    }

    /// <summary>
    /// Start is 0, so a default-initialised value points at the start scene.
    /// </summary>
    public enum eSCENE
    {
        Start,		//	시작씬
        Game,
        Bridge,
    }
}
