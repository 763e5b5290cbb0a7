using UnityEngine;
using Xunit;

public class ShareTests : SceneTest
{
	static Social Button(Social.SNSType type, int field)
	{
		Social social = Make("BtnShare", null, typeof(Social)).GetComponent<Social>();
		social.type = type;
		social.field = field;
		return social;
	}

	[Fact]
	public void ShareAsksTheServerAndOpensTheIntentPageWithTheReplyEscaped()
	{
		using (ShareServer server = new ShareServer())
		{
			ServerExamination.BaseURL = server.url;
			AdInterstitial.IsExclusion = false;
			Button(Social.SNSType.Twitter, 7).OnSNS();
			Engine.Frame();
			Assert.True(AdInterstitial.IsExclusion);
			Assert.Contains("sound: btn", Engine.log);
			Assert.Contains("open: https://twitter.com/intent/tweet?&text=Escaped+stage+7+%26+shared+on+twitter", Engine.log);
			Button(Social.SNSType.LINE, 3).OnSNS();
			Engine.Frame();
			Assert.Contains("open: http://line.me/R/msg/text/?Escaped+stage+3+%26+shared+on+line", Engine.log);
		}
	}

	[Fact]
	public void ErrorsOnlyLogAllOnlyLogsAndTheOthersOpenTheirPages()
	{
		using (ShareServer server = new ShareServer())
		{
			ServerExamination.BaseURL = server.url + "moved/";
			Button(Social.SNSType.Twitter, 1).OnSNS();
			Engine.Frame();
			ServerExamination.BaseURL = server.url;
			Button(Social.SNSType.All, 2).OnSNS();
			Engine.Frame();
			Assert.Contains("www.text----------->Escaped stage 2 & shared on all", Engine.log);
			Button(Social.SNSType.Twitter, 0).LINE(5);
			Engine.Frame();
			Assert.Contains("open: http://line.me/R/msg/text/?Escaped+stage+5+%26+shared+on+line", Engine.log);
			Button(Social.SNSType.LINE_FRIENDS, 0).OnSNS();
			Assert.Contains("open: http://friends.example/line", Engine.log);
		}
		Assert.Contains("404 Not Found", Engine.log);
		Button(Social.SNSType.LINE, 1).OnSNS();
		Engine.Frame();
		Assert.Equal(2, Engine.log.FindAll(l => l.StartsWith("open: ")).Count);
	}
}
