using System;
using System.Text;
using DevStreamGeneric;
using Xunit;

public class StreamCamTests
{
    const string Alarm = "<Alarm><ServerID>5</ServerID><Input1>2</Input1><EventType>Motion Detected</EventType><ExtraText>door</ExtraText><DateTime>2026-01-02 03:04:05</DateTime></Alarm>";

    static StreamEvent Decode(string mail)
    {
        StreamEvent alarm = new StreamEvent();
        alarm.FromString(mail);
        return alarm;
    }

    static void AssertAlarm(StreamEvent alarm)
    {
        Assert.Equal(5, alarm.ServerId);
        Assert.Equal(2, alarm.Input1);
        Assert.Equal((int)StreamEvent.ServerTypeEventNums.MotionDetected, alarm.ServerTypeEventNum);
        Assert.Equal("door", alarm.ExtraText);
        Assert.Equal(new DateTime(2026, 1, 2, 3, 4, 5), alarm.DateTimeOnServer);
    }

    [Fact]
    public void StreamEventDecodesTheAlarmBlockOfAMail()
    {
        AssertAlarm(Decode("Subject: Alarm\r\n\r\n" + Alarm + "\r\n"));
    }

    [Fact]
    public void StreamEventDecodesABase64Part()
    {
        string body = Convert.ToBase64String(Encoding.ASCII.GetBytes(Alarm));
        AssertAlarm(Decode("Subject: Alarm\nContent-Type: text/plain\nContent-Transfer-Encoding: base64\n" + body + "\n\n--b--\n"));
    }

    [Fact]
    public void StreamEventDecodesAQuotedPrintablePart()
    {
        string body = Alarm.Replace("<Alarm>", "<Ala=\nrm>").Replace("Motion Detected", "Motion=20Detected");
        AssertAlarm(Decode("Subject: Alarm\nContent-Type: text/plain\nContent-Transfer-Encoding: quoted-printable\n" + body + "\n\n--b--\n"));
    }

    [Fact]
    public void StreamEventFallsBackToTheSubject()
    {
        StreamEvent known = Decode("Subject: Fire Alarm\r\n\r\nno block here");
        Assert.Equal((int)StreamEvent.ServerTypeEventNums.FireAlarm, known.ServerTypeEventNum);
        Assert.Equal(1, known.Input1);
        StreamEvent unknown = Decode("Subject: Hello there\r\n\r\nno block here");
        Assert.Equal("Hello there", unknown.ExtraText);
    }
}
