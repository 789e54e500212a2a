using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using CyleDor;
using CyleDor.Connector;
using CyleDor.DorbeRio;
using CyleDor.DorbeRio.Controls;
using CyleDor.DorbeRio.Forms;
using CyleDor.MJCommons.MJLogView;
using CyleDor.MJUIContent;
using Xunit;

public class DialogTests : IDisposable
{
    public void Dispose()
    {
        Gui.CloseAll();
    }

    [Fact]
    public void MessageBoxShowsItsTextAndClosesOnALeftClickOnly()
    {
        Program.Context = new ApplicationContext();
        foreach (string button in new[] { "confirmButton", "closeButton" })
        {
            ManualResetEvent shown = Gui.Run(() => MJLMessageBox.show("the text"));
            MJLMessageBox box = Gui.Open<MJLMessageBox>();
            Assert.Equal("the text", Gui.Field<DorbeRioLabel>(box, "messageLabel").LabelMessage);

            Gui.Click(Gui.Field<DorbeRioButton>(box, button), "OnMouseClick", MouseButtons.Right);
            Assert.False(shown.WaitOne(1000));
            Gui.Click(Gui.Field<DorbeRioButton>(box, button));
            Assert.True(shown.WaitOne(10000));
        }
    }

    [Fact]
    public void QuestionBoxAnswersTrueForOkAndFalseForCancel()
    {
        Program.Context = new ApplicationContext();
        foreach (bool ok in new[] { true, false })
        {
            bool answer = !ok;
            ManualResetEvent shown = Gui.Run(() => answer = MJLQuestionBox.show("the question"));
            MJLQuestionBox box = Gui.Open<MJLQuestionBox>();
            Assert.Equal("the question", Gui.Field<DorbeRioLabel>(box, "MessageLabel").LabelMessage);

            Gui.Click(Gui.Field<DorbeRioButton>(box, ok ? "MJButtonOk" : "MJButtonCancel"));
            Assert.True(shown.WaitOne(10000));
            Assert.Equal(ok, answer);
        }
    }

    [Fact]
    public void SelectDialogReturnsOkWithTheCodeOfTheButtonClicked()
    {
        DialogResult result = DialogResult.None;
        SelectWindow select = null;
        ManualResetEvent shown = Gui.Run(() => { select = new SelectWindow(); result = select.ShowDialog(); });
        Gui.Click(Gui.Field<DorbeRioButton>(Gui.Open<SelectWindow>(), "optionButton"));

        Assert.True(shown.WaitOne(10000));
        Assert.Equal(DialogResult.OK, result);
        Assert.Equal(2, select.LastSelect);
    }

    [Fact]
    public void NoticeWindowShowsTheServersNoticeAndOpensEmptyWithoutOne()
    {
        using (new Game(false))
        {
            string url = Game.BASE_URL + "server1.html";
            MJSettings.getInstance().setServerInfo(MJServerInfo.create(Pages.Server(Game.BASE_URL, Pages.ServerCrc(url)), url));
            foreach (bool hasNotice in new[] { true, false })
            {
                ManualResetEvent shown = Gui.Run(() => new NoticeWindow().ShowDialog());
                NoticeWindow notice = Gui.Open<NoticeWindow>();
                DorbeRioLabel title = Gui.Field<DorbeRioLabel>(notice, "noticeTitle");
                DorbeRioLabel text = Gui.Field<DorbeRioLabel>(notice, "noticeText");
                if (hasNotice)
                {
                    Assert.Equal("Stand-in server has a notice", title.LabelMessage);
                    Assert.Equal("The stand-in server is open.", text.LabelMessage);
                    Assert.Equal(Color.FromArgb(unchecked((int)0xFFFFD700)), text.LabelColor);
                    Assert.Equal(10f, text.LabelFont.Size);
                }
                else
                {
                    Assert.Equal("", title.LabelMessage);
                    Assert.Equal("", text.LabelMessage);
                }

                Gui.Click(Gui.Field<DorbeRioButton>(notice, "okButton"));
                Assert.True(shown.WaitOne(10000));
                MJSettings.getInstance().setServerInfo(null);
            }
        }
    }

    private class ProgressForm : MJAlphaBlendingProgressForm
    {
        public ProgressForm()
        {
            _evt = new AutoResetEvent(false);
            mbcNowTick.BaseImage = new Bitmap(200, 10);
            mbcTotalTick.BaseImage = new Bitmap(200, 10);
        }

        public AutoResetEvent Event { get { return _evt; } }
        public DorbeRioTick Now { get { return mbcNowTick; } }
        public DorbeRioTick Total { get { return mbcTotalTick; } }
    }

    [Fact]
    public void ProgressFormEndsWithBothTicksFullAndItsEventSet()
    {
        ProgressForm form = null;
        bool eventSet = false;
        ManualResetEvent shown = Gui.Start(() => form = new ProgressForm());
        Gui.Open<ProgressForm>();
        form.Invoke(new Action(() =>
        {
            form.Now.Width = 0;
            form.Total.Width = 0;
            form.doProgress((sender, e) =>
            {
                form.startAutoProgress((BackgroundWorker)sender, 0, 100, 25, 1);
                eventSet = form.Event.WaitOne(10000);
            });
        }));

        Gui.Until(() => eventSet && form.Now.Width == 200 && form.Total.Width == 200);
        Gui.Close(form);
        Assert.True(shown.WaitOne(10000));
    }

    [Fact]
    public void ProgressFormFinishesQuietlyWhenItsWorkFailsOrEndsBeforeTheTicks()
    {
        ProgressForm form = null;
        ManualResetEvent shown = Gui.Start(() => form = new ProgressForm());
        Gui.Open<ProgressForm>();

        bool completed = false;
        BackgroundWorker failing = new BackgroundWorker();
        failing.DoWork += (sender, e) => { throw new System.IO.IOException("work failed"); };
        form.Invoke(new Action(() =>
        {
            form.doProgress(failing);
            failing.RunWorkerCompleted += (sender, e) => completed = true;
        }));
        Gui.Until(() => completed);

        // The work returns at once, while the ticks still have steps to report.
        form.Invoke(new Action(() => form.doProgress((sender, e) => form.startAutoProgress((BackgroundWorker)sender, 0, 100, 25, 20))));
        Assert.True(form.Event.WaitOne(10000));
        Gui.Close(form);
        Assert.True(shown.WaitOne(10000));
    }

    private class FadeForm : MJAlphaBlendingFadeForm
    {
        public void FadeIn()
        {
            doLoadFadeIn();
        }
    }

    [Fact]
    public void FadeFormFadesInAndFadesOutBeforeClosing()
    {
        FadeForm form = null;
        ManualResetEvent shown = Gui.Start(() => form = new FadeForm { IsAutoFading = true, CurrentOpacity = 0 });
        Gui.Open<FadeForm>();
        form.Invoke(new Action(form.FadeIn));
        Gui.Until(() => form.CurrentOpacity == 255 && !form.IsFading);

        int closings = 0, opacityAtClose = -1;
        form.FormClosing += (sender, e) => closings++;
        form.FormClosed += (sender, e) => opacityAtClose = form.CurrentOpacity;
        Gui.Close(form);
        Assert.True(shown.WaitOne(10000));
        Assert.Equal(2, closings);
        Assert.Equal(0, opacityAtClose);
    }

    [Fact]
    public void LabelImageCarriesItsText()
    {
        Bitmap image = null;
        Gui.Do(() =>
        {
            DorbeRioLabel label = new DorbeRioLabel();
            label.Size = new Size(120, 30);
            label.LabelColor = Color.White;
            label.LabelFont = new Font(FontFamily.GenericSansSerif, 12f);
            label.LabelFont = label.LabelFont;
            label.LabelMessage = "text";
            image = (Bitmap)label.getCurrentImage();
        });

        bool drawn = false;
        for (int x = 0; x < image.Width; x++)
            for (int y = 0; y < image.Height; y++)
                drawn |= image.GetPixel(x, y).A != 0;
        Assert.True(drawn);
    }

    [Fact]
    public void ButtonWithAHoverImageReportsEnterAndLeaveOnceEach()
    {
        MJLMessageBox box = null;
        Gui.Do(() => box = new MJLMessageBox());
        DorbeRioButton button = Gui.Field<DorbeRioButton>(box, "confirmButton");
        Assert.NotNull(button.OnMouseEnterNotify);
        int entered = 0, left = 0;
        button.OnMouseEnterNotify = c => entered++;
        button.OnMouseLeaveNotify = c => left++;

        foreach (string mouseEvent in new[] { "OnMouseEnter", "OnMouseEnter", "OnMouseLeave", "OnMouseLeave" })
            Gui.Do(() => typeof(Control).GetMethod(mouseEvent, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(button, new object[] { EventArgs.Empty }));
        Assert.Equal(1, entered);
        Assert.Equal(1, left);
    }
}
