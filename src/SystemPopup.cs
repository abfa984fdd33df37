/*
 * Shows a modal system message chosen by Server1.eSystemPopupType and acts on its buttons. Show
 * pauses the UI and the game once GameManager is initialized, stores the type, and fills the
 * title, the text and the labels. It then turns on one of two button groups: a single button
 * carrying label 1, or a pair carrying labels 2 and 3. Each click handler switches on the stored
 * type to close through SystemPopupManager, open a store URL or quit. For the two connection-error
 * types, Update counts down and retries the connection every DELAY_TIME seconds.
 */
using UnityEngine;

public class SystemPopup : MonoBehaviour
{
	public UILabel title;
	public UILabel content;
	public GameObject confirmButtonObject;
	public GameObject confirmAndDownloadObject;
	public UILabel buttonLabel1;
	public UILabel buttonLabel2;
	public UILabel buttonLabel3;

	/// <summary>
	/// Seconds between automatic reconnect attempts, and the start value of the countdown shown on
	/// button 3.
	/// </summary>
	const int DELAY_TIME = 20;

	private Server1.eSystemPopupType popup;
	private bool autoReconnectEnable;
	/// <summary>
	/// Seconds counted toward DELAY_TIME; reset by Show, by each automatic retry and by a manual
	/// retry.
	/// </summary>
	private float sumTime;

	public void Show(Server1.eSystemPopupType popup, string title, string content, string button)
	{
		if (GameManager.inited == true)
		{
			SingletonMono_Destroyable<UIManager>.Instance.SetPause(true);
			SingletonMono_Destroyable<GameManager>.Instance.SetPause(true);
		}

		this.popup = popup;
		// Reset on every Show so a countdown left from an earlier popup does not carry over.
		this.autoReconnectEnable = false;
		this.sumTime = 0;

		// Both groups start hidden, and each case below turns exactly one of them on.
		confirmButtonObject.SetActive(false);
		confirmAndDownloadObject.SetActive(false);

		switch (popup)
		{
			case Server1.eSystemPopupType.Custom:
				// Custom title and content may be localization keys or literal text: when the
				// lookup yields an empty string, the raw argument is shown.
				if (Locale.Text(title) == string.Empty)
					this.title.text = title;
				else
					this.title.text = Locale.Text(title);

				if (Locale.Text(content) == string.Empty)
					this.content.text = content;
				else
					this.content.text = Locale.Text(content);

				buttonLabel1.text = button;
				confirmButtonObject.SetActive(true);
				break;

			case Server1.eSystemPopupType.Notice:
				this.title.text = Locale.Text("공지 사항");
				// Unlike Custom, the content always goes through Locale.Text, with no fallback to
				// the raw text.
				this.content.text = Locale.Text(content);

				buttonLabel1.text = Locale.Text("확인");
				confirmButtonObject.SetActive(true);
				break;

			case Server1.eSystemPopupType.NewDownload:
				this.title.text = Locale.Text("새 앱 출시 안내");
				this.content.text = Locale.Text(content);

				buttonLabel1.text = Locale.Text("다운로드");
				confirmButtonObject.SetActive(true);
				break;

			case Server1.eSystemPopupType.MustUpdate:
				this.title.text = Locale.Text("필수 업데이트 안내");
				// The localized template takes the current and latest client versions as {0} and
				// {1}; the bracketed tags are NGUI color and underline markup.
				this.content.text = string.Format(Locale.Text("새 업데이트 버전으로 접속해야 합니다.\r\n\r\n* 현재 클라이언트 버전: {0}\r\n* 최신 클라이언트 버전: {1}\r\n\r\n* 패치 내용: [00FF00][u]최신 패치 내용 확인[/u][-]"), 
					Global.CLIENT_VERSION.GetVersion(),
					Global.LATEST_VERSION.GetVersion());

				buttonLabel1.text = Locale.Text("다운로드");
				confirmButtonObject.SetActive(true);
				break;

			case Server1.eSystemPopupType.ShallUpdate:
				this.title.text = Locale.Text("업데이트 안내");
				this.content.text = string.Format(Locale.Text("새 업데이트 버전이 있습니다.\r\n\r\n* 현재 클라이언트 버전: {0}\r\n* 최신 클라이언트 버전: {1}\r\n\r\n* 패치 내용: [00FF00][u]최신 패치 내용 확인[/u][-]"), 
					Global.CLIENT_VERSION.GetVersion(),
					Global.LATEST_VERSION.GetVersion());

				// The pair lets the user go on (button 2 closes) or open the store (button 3).
				buttonLabel2.text = Locale.Text("확인");
				buttonLabel3.text = Locale.Text("다운로드");
				confirmAndDownloadObject.SetActive(true);
				break;

			case Server1.eSystemPopupType.RetryConnectToServer:
				// Turns on the countdown in Update, which writes the remaining seconds onto button
				// 3.
				this.autoReconnectEnable = true;

				this.title.text = Locale.Text("서버 접속 에러");
				this.content.text = Locale.Text("인터넷 연결이 원활 하지 않거나 서버의 일시적인 장애로 서버에 접속할 수 없습니다.\r\n\r\n연결 시도를 하거나 게임 종료 후 다시 접속해 주세요.");

				buttonLabel2.text = Locale.Text("게임 종료");
				buttonLabel3.text = Locale.Text("접속 재시도");
				confirmAndDownloadObject.SetActive(true);
				break;

			case Server1.eSystemPopupType.ErrorConnectToServer:
				this.autoReconnectEnable = true;

				this.title.text = Locale.Text("게임 에러");
				this.content.text = Locale.Text("게임에 에러가 발생하여 게임을 종료해야합니다.\r\n\r\n종료 후 다시 접속해주세요.");

				buttonLabel1.text = Locale.Text("게임 종료");
				confirmButtonObject.SetActive(true);
				break;

			case Server1.eSystemPopupType.CriticalError:
				
				this.title.text = Locale.Text("게임 에러");
				this.content.text = Locale.Text("게임에 에러가 발생하여 게임을 종료해야합니다.\r\n\r\n종료 후 다시 접속해주세요.");

				buttonLabel1.text = Locale.Text("게임 종료");
				confirmButtonObject.SetActive(true);
				break;
			
			case Server1.eSystemPopupType.NeedToReLogin:
				this.title.text = Locale.Text("재접속 필요");
				this.content.text = Locale.Text("게임에 재접속 해야 합니다.\r\n\r\n종료 후 다시 접속해주세요.");

				buttonLabel1.text = Locale.Text("게임 종료");
				confirmButtonObject.SetActive(true);
				break;


			
			case Server1.eSystemPopupType.Block:
				// 밴 유저.
				this.title.text = Locale.Text("계정 블럭");
				this.content.text = Locale.Text("고객님께서는 불법 프로그램 사용, 게임 해킹등의 이유로 계정이 블럭 처리되었습니다.\r\n\r\n문의가 있으실 경우 support@studio.example으로 메일 주시기바랍니다.");

				buttonLabel1.text = Locale.Text("게임 종료");
				confirmButtonObject.SetActive(true);
				break;

			case Server1.eSystemPopupType.NoticeServerError:
				// Both the passed title and the content go through Locale.Text, with no raw
				// fallback.
				this.title.text = Locale.Text(title);
				this.content.text = Locale.Text(content);

				buttonLabel1.text = Locale.Text("확인");
				confirmButtonObject.SetActive(true);
				break;

			case Server1.eSystemPopupType.GameQuit:
				this.title.text = Locale.Text("게임 종료");
				this.content.text = string.Format(Locale.Text("게임을 종료 할까요?"));

				buttonLabel2.text = Locale.Text("종료");
				buttonLabel3.text = Locale.Text("취소");
				confirmAndDownloadObject.SetActive(true);
				break;
		}
	}

	/// <summary>
	/// Counts up by frame time and relabels button 3 with the whole seconds left: with sumTime at
	/// 3.4 the label shows 20 - 3 = 17. Once the count reaches 20 it restarts at 0, RetryToConnect
	/// runs and the plain label returns.
	/// </summary>
	private void Update()
	{
		if (this.autoReconnectEnable == false)
			return;

		if (this.sumTime < SystemPopup.DELAY_TIME)
		{
			this.sumTime += Time.deltaTime;
			this.buttonLabel3.text = string.Format("{0}({1})", Locale.Text("접속 재시도"), SystemPopup.DELAY_TIME - Mathf.FloorToInt(this.sumTime));
		}
		else
		{
			this.sumTime = 0;
			SingletonMono_Destroyable<SystemPopupManager>.Instance.RetryToConnect();
			this.buttonLabel3.text = Locale.Text("접속 재시도");
		}
	}

	public void OnClick_Button1()
	{
		SingletonMono_Destroyable<SoundManager>.Instance.PlaySound("Button Click");

		// Button 1 closes Custom and Notice, opens the new-app or store URL for the download
		// types, and quits through DeviceManager for the error, block, lock and server-notice
		// types.
		switch (popup)
		{
			case Server1.eSystemPopupType.Custom:
				SingletonMono_Destroyable<SystemPopupManager>.Instance.Close();
				break;

			case Server1.eSystemPopupType.Notice:
				SingletonMono_Destroyable<SystemPopupManager>.Instance.Close();
				break;

			case Server1.eSystemPopupType.NewDownload:
				Application.OpenURL(Global.NEW_APP_URL);
				break;

			case Server1.eSystemPopupType.MustUpdate:
				Application.OpenURL(Global.APP_STORE_URL);
				break;

			case Server1.eSystemPopupType.ErrorConnectToServer:
			case Server1.eSystemPopupType.CriticalError:
			case Server1.eSystemPopupType.NeedToReLogin:
			case Server1.eSystemPopupType.Block:
			case Server1.eSystemPopupType.Lock:
			case Server1.eSystemPopupType.NoticeServerError:
				DeviceManager.Quit();
				break;
		}
	}

	public void OnClick_Button2()
	{
		SingletonMono_Destroyable<SoundManager>.Instance.PlaySound("Button Click");

		switch (popup)
		{
			case Server1.eSystemPopupType.Notice:
				SingletonMono_Destroyable<SystemPopupManager>.Instance.Close();
				break;

			case Server1.eSystemPopupType.MustUpdate:
				Application.OpenURL(Global.APP_STORE_URL);
				break;

			case Server1.eSystemPopupType.ShallUpdate:
				SingletonMono_Destroyable<SystemPopupManager>.Instance.Close();
				break;

			case Server1.eSystemPopupType.ErrorConnectToServer:
			case Server1.eSystemPopupType.RetryConnectToServer:
				DeviceManager.Quit();
				break;
			
			// GameQuit quits through Application.Quit, while the connection types above use
			// DeviceManager.Quit.
			case Server1.eSystemPopupType.GameQuit:
				Quit();
				break;
		}
	}

	public void OnClick_Button3()
	{
		SingletonMono_Destroyable<SoundManager>.Instance.PlaySound("Button Click");

		switch (popup)
		{
			case Server1.eSystemPopupType.ShallUpdate:
				Application.OpenURL(Global.APP_STORE_URL);
				break;

			case Server1.eSystemPopupType.ErrorConnectToServer:
			case Server1.eSystemPopupType.RetryConnectToServer:
				// A manual retry also restarts the countdown, so the next automatic attempt comes
				// a full DELAY_TIME later.
				this.sumTime = 0;
				SingletonMono_Destroyable<SystemPopupManager>.Instance.RetryToConnect();
				break;

			case Server1.eSystemPopupType.ABDownload:
				DeviceManager.Quit();
				break;
			
			case Server1.eSystemPopupType.GameQuit:
				// For GameQuit, button 3 acts as cancel: the popup closes and play goes on.
				SingletonMono_Destroyable<SystemPopupManager>.Instance.Close();
				break;
				
		}
	}

    public void OnClick_URL()
    {
        SingletonMono_Destroyable<SoundManager>.Instance.PlaySound("Button Click");

		if (Global.LATEST_VERSION.patchNoteNo == 0)
			return;
    }
	
	private void Quit()
	{
		Application.Quit();
	}
}
