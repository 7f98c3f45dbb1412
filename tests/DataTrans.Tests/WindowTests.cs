/*
 * WindowFixture opens FrmMain on the Ui thread after deleting the ini file, clearing
 * GVar.pWArray[0] and the recorded messages. Dispose closes the window after each test.
 * WindowTests drive the window only through its controls, its private handlers called by name, and
 * dialogs answered by Ui.OnDialog. The tests then assert on control texts, ini values, recorded
 * message boxes and written files. All control access happens inside Ui.Run, so it runs on the
 * thread that created the window.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DataTrans.Com;
using Xunit;

namespace DataTrans.Tests
{
    /// <summary>
    /// Opens the main window as the program does, with no ini file, and closes it after each test.
    /// </summary>
    public abstract class WindowFixture : IDisposable
    {
        /// <summary>
        /// Assigned on the UI thread inside Open; it stays null until then, which Dispose allows
        /// for.
        /// </summary>
        protected FrmMain Form;

        protected static string IniPath
        {
            // The tests expect the window to read and write its ini in the application base
            // directory.
            get { return Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, "DataTrans.ini"); }
        }

        protected WindowFixture()
        {
            // File.Delete does nothing when the file is missing, so each test starts from the
            // built-in defaults.
            File.Delete(IniPath);
            // When this flag is set, closing is refused (as the last test shows), so it is cleared
            // before each test.
            GVar.pWArray[0] = false;
            Ui.Reset();
        }

        protected void Open()
        {
            Ui.Run(() =>
            {
                Form = new FrmMain();
                Form.Show();
                // DoEvents lets messages posted during Show run before the test inspects the
                // controls.
                Application.DoEvents();
            });
        }

        protected T C<T>(string name) where T : Control
        {
            // Searches the whole form by name; the cast throws if the control has another type.
            return (T)Ui.Find(Form, name);
        }

        public virtual void Dispose()
        {
            Ui.Run(() =>
            {
                // Cleared again because a test may leave it set, and a set flag would keep Close
                // from disposing the window.
                GVar.pWArray[0] = false;
                // The test itself may already have closed the window.
                if (Form != null && !Form.IsDisposed)
                {
                    Form.Close();
                }
            });
        }
    }

    /// <summary>
    /// The window's own jobs, which need no database: start, product choice, data choice,
    /// more settings, log export, and the window itself.
    /// </summary>
    public class WindowTests : WindowFixture
    {
        [Fact]
        public void StartFillsTitleAndConnectionFieldsFromDefaultsOrIni()
        {
            Open();
            Ui.Run(() =>
            {
                Assert.Equal("版本号：" + GVar.Version, C<Label>("lbVersion").Text);
                Assert.StartsWith("编译日期：", C<Label>("lbBuildDate").Text);
                Assert.Equal("127.0.0.1", C<TextBox>("txtSServer").Text);
                Assert.Equal("1433", C<TextBox>("txtDPort").Text);
                Assert.Equal("sa", C<TextBox>("txtDLogin").Text);
                Assert.Equal("孕婴童3", C<ComboBox>("cbbSPro").Text);
                Assert.Equal(new object[] { "爱贝母婴7", "专卖10" }, C<ComboBox>("cbbDPro").Items.Cast<object>());
                // The first window is closed so that the second Open builds a new one, which reads
                // the ini values written next.
                Form.Close();
            });

            // Written while no window is open, so the next startup reads them. The keys left out,
            // such as the source login, keep their defaults, as checked on 303.
            IniFile.SetLocalSysParam("CON", "sProName", "专卖9", IniPath);
            IniFile.SetLocalSysParam("CON", "sServer", "10.1.1.2", IniPath);
            IniFile.SetLocalSysParam("CON", "sDB", "mydb", IniPath);
            IniFile.SetLocalSysParam("CON", "dProName", "专卖10", IniPath);
            IniFile.SetLocalSysParam("CON", "dPort", "1500", IniPath);
            Open();
            Ui.Run(() =>
            {
                Assert.Equal("专卖9", C<ComboBox>("cbbSPro").Text);
                Assert.Equal("专卖10", C<ComboBox>("cbbDPro").Text);
                Assert.Equal("10.1.1.2", C<TextBox>("txtSServer").Text);
                Assert.Equal("mydb", C<TextBox>("txtSDB").Text);
                Assert.Equal("1500", C<TextBox>("txtDPort").Text);
                Assert.Equal("sa", C<TextBox>("txtSLogin").Text);
            });
        }

        [Fact]
        public void ProductChoiceSetsDatabaseNamesAndNotesAndRefusesYytToZm10()
        {
            Open();
            Ui.Run(() =>
            {
                // Setting SelectedItem raises the selection handler at once, so its effects can be
                // checked on the next line.
                C<ComboBox>("cbbSPro").SelectedItem = "专卖9";
                Assert.Equal("isszmv9", C<TextBox>("txtSDB").Text);
                Assert.Equal("储值项目（转计次）", C<CheckBox>("chkbd15").Text);

                C<ComboBox>("cbbDPro").SelectedItem = "专卖10";
                Assert.Equal("isszmv10", C<TextBox>("txtDDB").Text);
                Assert.Equal("储值项目", C<CheckBox>("chkbd15").Text);
                Assert.False(C<Label>("lbs2").Visible);
                Assert.StartsWith("2.", C<Label>("lbs3").Text);
                Assert.Contains("专卖10", C<Label>("lbs5").Text);

                // This source product is refused while the destination is 专卖10. The message box is
                // recorded and the source choice reverts to 专卖9.
                C<ComboBox>("cbbSPro").SelectedItem = "孕婴童3";
                Ui.AssertShown("暂时不支持孕婴童3转专卖10！");
                Assert.Equal("专卖9", C<ComboBox>("cbbSPro").Text);

                // With the destination changed first, the same source choice is accepted.
                C<ComboBox>("cbbDPro").SelectedItem = "爱贝母婴7";
                C<ComboBox>("cbbSPro").SelectedItem = "孕婴童3";
                Assert.Equal("issyytv3", C<TextBox>("txtSDB").Text);
                Assert.Equal("issabmyv7", C<TextBox>("txtDDB").Text);
                Assert.True(C<Label>("lbs2").Visible);
                Assert.StartsWith("3.", C<Label>("lbs3").Text);
                Assert.Contains("爱贝7", C<Label>("lbs5").Text);
            });
        }

        [Fact]
        public void DataChoiceBoxesInvertButtonsAndDaysField()
        {
            Open();
            Ui.Run(() =>
            {
                // Connecting enables the data boxes.
                Ui.Call(Form, "SetStatus", true);
                CheckBox baseInfo = C<CheckBox>("chkBaseInfo");
                // Unchecking the group box clears and disables its items, with chkbd3 as the
                // sample. Checking it again checks them, and the invert button flips them.
                baseInfo.Checked = false;
                Assert.False(C<CheckBox>("chkbd3").Checked);
                Assert.False(C<CheckBox>("chkbd3").Enabled);
                baseInfo.Checked = true;
                Assert.True(C<CheckBox>("chkbd19").Checked);
                Ui.Click(Form, "btnSBaseCode_Click");
                Assert.False(C<CheckBox>("chkbd19").Checked);

                C<CheckBox>("chkBussData").Checked = true;
                Assert.True(C<CheckBox>("chkbu14").Checked);
                Ui.Click(Form, "btnSBuss_Click");
                Assert.False(C<CheckBox>("chkbu14").Checked);

                // rb2 enables the days box and rb1 disables it.
                C<RadioButton>("rb2").Checked = true;
                Assert.True(C<TextBox>("txtBDays").Enabled);
                C<RadioButton>("rb1").Checked = true;
                Assert.False(C<TextBox>("txtBDays").Enabled);

                // The days box takes digits only.
                TextBox days = C<TextBox>("txtBDays");
                KeyPressEventArgs letter = new KeyPressEventArgs('a');
                KeyPressEventArgs digit = new KeyPressEventArgs('7');
                // OnKeyPress is protected, so it is called by reflection; it raises KeyPress to
                // the form's handler. Handled set to true means the key is rejected.
                Ui.Call(days, "OnKeyPress", letter);
                Ui.Call(days, "OnKeyPress", digit);
                Assert.True(letter.Handled);
                Assert.False(digit.Handled);
            });
        }

        [Fact]
        public void MoreSettingsKeepsBatchSizeAndDirectCopyInIni()
        {
            Open();
            string shownBatch = null;
            Ui.Run(() =>
            {
                // This handler runs on timer ticks inside the settings dialog's modal loop. First
                // it records the default batch size, enters 0, clicks OK and stays registered. It
                // then waits until the empty-count message has been recorded and closed by the
                // timer. Finally it enters 500, checks chkIsDC, clicks OK and unregisters.
                Ui.OnDialog = dlg =>
                {
                    TextBox batch = (TextBox)Ui.Find(dlg, "txtBatchNums");
                    Button ok = (Button)Ui.Find(dlg, "btnOK");
                    if (shownBatch == null)
                    {
                        shownBatch = batch.Text;
                        batch.Text = "0";
                        // BeginInvoke lets the handler return before the click runs, so a message
                        // box the click raises is answered on a later tick.
                        dlg.BeginInvoke(new Action(ok.PerformClick));
                        return false;
                    }
                    if (!Ui.Shown("请输入每批导入数量！"))
                    {
                        return false;
                    }
                    batch.Text = "500";
                    ((CheckBox)Ui.Find(dlg, "chkIsDC")).Checked = true;
                    dlg.BeginInvoke(new Action(ok.PerformClick));
                    return true;
                };
                // The click blocks until the modal dialog closes, so the assertions below see the
                // saved ini.
                Ui.Click(Form, "btnMore_Click");
            });
            // 200000 is the batch size shown when no ini exists.
            Assert.Equal("200000", shownBatch);
            Assert.Equal("500", IniFile.GetLocalSysParam("CON", "batchNums", "", IniPath));
            // The checked direct-copy box is stored as 1.
            Assert.Equal("1", IniFile.GetLocalSysParam("CON", "IsDC", "", IniPath));
        }

        [Fact]
        public void ExportLogWritesTheListToTheChosenFile()
        {
            // The file is deleted first, so the read below sees only this export.
            string file = Path.Combine(Path.GetTempPath(), "datatrans-export.txt");
            File.Delete(file);
            Open();
            Ui.Run(() =>
            {
                Ui.Click(Form, "btnExportLog_Click");
                Ui.AssertShown("当前无日志信息，无法另存！");

                // Adds lines to the log list the way progress messages do.
                Form.OnTransMessage1("第一行");
                Form.OnTransMessage1(" 1.正在导入表：商品档案");
                Ui.OnDialog = dlg =>
                {
                    // Looks for a plain, editable ComboBox to hold the file name; a form without
                    // one returns false and is tried again on the next tick.
                    ComboBox name = All(dlg).OfType<ComboBox>().FirstOrDefault(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
                    if (name == null)
                    {
                        return false;
                    }
                    name.Text = file;
                    // Matches the save button by its English or Chinese caption.
                    Button save = All(dlg).OfType<Button>().First(b => b.Text.Contains("Save") || b.Text.Contains("保存"));
                    dlg.BeginInvoke(new Action(save.PerformClick));
                    return true;
                };
                Ui.Click(Form, "btnExportLog_Click");
            });
            Ui.AssertShown("日志另存成功！");
            // Each log entry becomes one line, with its leading space kept.
            Assert.Equal(new[] { "第一行", " 1.正在导入表：商品档案" }, File.ReadAllLines(file));
        }

        private static System.Collections.Generic.IEnumerable<Control> All(Control c)
        {
            // Yields the control and then all its descendants, depth first, with each parent
            // before its children.
            return new[] { c }.Concat(c.Controls.Cast<Control>().SelectMany(All));
        }

        [Fact]
        public void WindowDragsMinimizesAndClosesOnlyWhenIdle()
        {
            Open();
            Ui.Run(() =>
            {
                Control title = C<Panel>("pnlTitle");
                // A press at (30,10) inside the title records the grab offset. The move then
                // places the window so that point sits under the real cursor, for example cursor
                // (500,300) gives location (470,290). The move's own coordinates play no part in
                // the expected value.
                Ui.Call(Form, "pnlTitle_MouseDown", title, new MouseEventArgs(MouseButtons.Left, 1, 30, 10, 0));
                Ui.Call(Form, "pnlTitle_MouseMove", title, new MouseEventArgs(MouseButtons.Left, 0, 40, 20, 0));
                Point expected = Control.MousePosition;
                expected.Offset(-30, -10);
                Assert.Equal(expected, Form.DesktopLocation);

                Ui.Click(Form, "picMin_Click");
                // Minimizing can finish through posted messages, so the test pumps for up to three
                // seconds.
                Ui.PumpUntil(() => Form.WindowState == FormWindowState.Minimized, 3000);
                Assert.Equal(FormWindowState.Minimized, Form.WindowState);

                // With the busy flag set, closing shows a message and leaves the window open.
                GVar.pWArray[0] = true;
                Ui.Click(Form, "picClose_Click");
                Ui.AssertShown("正在导入数据");
                Assert.False(Form.IsDisposed);

                GVar.pWArray[0] = false;
                Ui.Click(Form, "picClose_Click");
                Assert.True(Form.IsDisposed);
            });
        }
    }
}
