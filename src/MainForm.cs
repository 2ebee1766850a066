/*
 * Reads a zpl playlist, which is SMIL XML, into a grid of SongInfo rows and copies the listed
 * songs into a target folder on a background worker. For each song the worker builds a subfolder
 * path from the parts of the song's source directory, and it can also write an M3U list and a
 * zunplex.xml record of the transfer. Later the two analyze buttons read that record back and
 * compare the target against the playlist in both directions, deleting target files or removing
 * lines from the zpl. sourceSongInfoList is shared state: readZpl fills it, the grid binds to it,
 * and the copy worker writes each row's status and relative target path into it. timer1 polls the
 * two path boxes to enable buttons, and long operations switch it off and back on. Saved
 * zpl/target pairs are kept in an XML file in the working directory and listed in a drop-down
 * menu.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Collections;


namespace zunplex
{
    public partial class MainForm : Form
    {

        /// <summary>
        /// Begins with a backslash, so appending it to the target folder text gives the path of
        /// zunplex.xml inside that folder.
        /// </summary>
        const string zunplexXml = "\\zunplex.xml";
        /// <summary>
        /// Relative path, so the saved-pair file is read and written in the process's current
        /// working directory.
        /// </summary>
        const string zunplexSLL = ".\\zunplexSavedLinks.xml";

        /// <summary>
        /// Created once per form: xmlSerSil handles the zunplex.xml record (SongInfoList), and
        /// xmlSerSLL handles the saved pair list.
        /// </summary>
        XmlSerializer xmlSerSil = new XmlSerializer(typeof(SongInfoList));
        XmlSerializer xmlSerSLL = new XmlSerializer(typeof(List<SavedLink>));


        /// <summary>
        /// Appended to the window title in the constructor.
        /// </summary>
        public int actualVersion = 12;
        /// <summary>
        /// Row index of the last left click on a grid cell; button3 plays that row's song.
        /// </summary>
        public int clickedSong = -1;    //int variable to save the selected 
        /// <summary>
        /// Filled by readZpl and bound to the grid. The copy worker writes Status and
        /// targetRelativePath into list[i] for grid row i, and the worker's final step serializes
        /// it into the target's zunplex.xml.
        /// </summary>
        private SongInfoList sourceSongInfoList = new SongInfoList(); 
        /// <summary>
        /// Stays null until ReadTargetSongInfoList deserializes the target's zunplex.xml into it.
        /// </summary>
        private SongInfoList targetSongInfoList = null;

        /// <summary>
        /// Windows MCI command interface, used by PlaySong and StopSong with no return buffer.
        /// </summary>
        [DllImport("winmm.dll")]
        private static extern long mciSendString(string strCommand, StringBuilder strReturn, int iReturnLength, IntPtr hwndCallback);

        /// <summary>
        /// Loaded at startup by ReadSavedLinkList, changed through the context menu, and written by
        /// writeSavedLinkToFile when the form closes.
        /// </summary>
        public List<SavedLink> SavedLinkList = new List<SavedLink>(); 

        /// <summary>
        /// Created anew for each transfer. The worker's SetText, progressSetVal and progressClose
        /// helpers update it through its own Invoke.
        /// </summary>
        private Progress progress;

        /// <summary>
        /// Delegate types the worker-side helpers use to call themselves again on the window's
        /// thread through Invoke.
        /// </summary>
        private delegate void MessageBoxDelegate(string msg, string title, MessageBoxButtons butns);
        private delegate void SetTextCallback(string text);
        private delegate void SetProgressValueCallback(int val);
        private delegate void SetProgressCloseCallback();
        private delegate void UpdateDataSourceCallback();

        /// <summary>
        /// Set to false whenever the grid gets a new data source; the next timer tick autosizes the
        /// columns and sets it back to true.
        /// </summary>
        private bool formatted = false;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Row index from the last right click on a cell; the context menu items act on that row.
        /// </summary>
        public int selectedSong {get; set; }

        /// <summary>
        /// Startup order: the designer controls must exist before the boxes are read, and readZpl
        /// may run here before the saved pairs are loaded.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
            this.Cursor = Cursors.WaitCursor;


            // When the zpl box starts empty, the open dialog begins in the user's My Music folder;
            // otherwise the playlist is read at once.
            if (textBoxZpl.Text == "")
            {
                openFileDialog1.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);
            }

            if (textBoxZpl.Text != "")
            {
                readZpl();
            }

            // The settings list can be null when nothing has been stored yet, and
            // buttonRemember_Click adds to it, so an empty list is created here.
            if (zunplex.Properties.Settings.Default.remlist == null)
            { zunplex.Properties.Settings.Default.remlist = new ArrayList(); }
       

            // readZpl leaves timer1 off when it fails, so column sorting is switched on here only
            // while the timer is running.
            if (timer1.Enabled)    { foreach (DataGridViewColumn c in dataGridView1.Columns) { c.SortMode = DataGridViewColumnSortMode.Automatic; } }

            selector1of5Types.SelectedIndex = zunplex.Properties.Settings.Default.SubDirTypeListboxIndex;

            this.Text += " Ver. " +  actualVersion;

            // DriveInfo accepts a folder path and uses its root. An empty or invalid target makes
            // it throw, which is ignored so the label keeps its old text. For example,
            // 12,345,678,900 free bytes shows as "12.35 GB free".
            try
            {
                System.IO.DriveInfo di = new System.IO.DriveInfo(textBoxTarget.Text);
                labelDiskSpace.Text = (di.AvailableFreeSpace / 1e9).ToString("F") + " GB free";
            }
            catch
            {}

            // Fills SavedLinkList and the drop-down menu from the saved-pair file, if that file
            // exists.
            ReadSavedLinkList();
             this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Rebuilds the song list from the zpl named in the box. It lets the user skip, delete or
        /// quit on each unreadable entry, then rebinds the grid and updates the size and count
        /// labels.
        /// </summary>
        private void readZpl()
        {
            // actual counts entries read, filesSkipped counts entries that failed, and sndr keeps
            // the last dialog answer so that "do always" repeats it without asking again.
            int actual = 0;
            int filesSkipped = 0;
            SongNotFoundDialogResult sndr = new SongNotFoundDialogResult();
            long totalSize =0;
            // A new list each time: Mono's grid keeps the old list's current row, which is out of
            // range once the list is shorter.
            sourceSongInfoList.list = new List<SongInfo>();
            
            // Stops the polling tick so it does not autosize or recheck paths while the list is
            // half built.
            timer1.Enabled = false;
            InfoBubble ib = new InfoBubble("Reading Playlist", this);
            System.Xml.XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, external DTDs and entities named in the zpl are not fetched.
            xmlDoc.XmlResolver = null;

            try
            {
                xmlDoc.Load(textBoxZpl.Text);
                
                    // Each media element under smil/body/seq is one playlist entry, and its src
                    // and duration attributes are read below.
                    XmlNodeList songs = xmlDoc.SelectNodes("smil/body/seq/media");
                    // Detaches the grid before the list is filled, so it does not react to each
                    // Add.
                    dataGridView1.DataSource = null;
                    this.Cursor = Cursors.WaitCursor;


                    foreach (XmlNode song in songs)
                    {
                        try
                        {
                            // Entries with no src, or with a src starting with "zunemp:", are
                            // passed over without counting as read or skipped.
                            if (song.Attributes["src"] == null) {           continue; }
                            if (song.Attributes["src"].Value.StartsWith("zunemp:")) {           continue; }
                            

                            // FileInfo.Length throws when the file is missing, and int.Parse fails
                            // when duration is absent. Either way the entry goes to the catch
                            // below. The file's size is added to totalSize only after the entry
                            // has been read.
                            int l = (int)new FileInfo(song.Attributes["src"].Value).Length;
                            sourceSongInfoList.list.Add(new SongInfo(song.Attributes["src"].Value, int.Parse(song.Attributes["duration"].Value), l));
                            totalSize += l;
                            actual++;
                        }
                        catch (Exception ex)
                        {
                            // The bubble is closed before the modal dialog is shown, and the
                            // dialog is shown only while no earlier answer had doAlways set.
                            if (!sndr.doAlways)
                            {
                                ib.Close();
                                sndr = new SongNotFoundDialog("Failed to find song from playlist" + Path.GetFileName(textBoxZpl.Text), song.Attributes["src"].Value,ex.Message
                                    , "Zunplex - Read songs from playlist") { Height = 221 }.ShowIt(this);
                            }
                            
                            // Quit ends the whole process at once, with no saving.
                            if (sndr.quit) { Environment.Exit(0); }


                            // Removes the matching text lines from the zpl file on disk without
                            // rereading it. The XmlDocument is already loaded, so the loop goes on
                            // over the old node list.
                            if (sndr.deleteSong)
                            {
                                removeSongFromZpl(song.Attributes["src"].Value,false);
                                
                            }

                            // Deleted songs also count as skipped in the summary.
                            filesSkipped++;
                        }
                    }

                   // The summary box appears only when at least one entry was not loaded.
                   if(filesSkipped>0){MessageBox.Show(this, actual + " songs read\r\n"
                           + filesSkipped + " songs not found / loaded");}

            }
            catch (Exception ex) {ib.Close(); MessageBox.Show(this, "Failed to read from zpl file: " + ex.Message +"\r\n"+ex.StackTrace); this.Cursor = Cursors.Default; return; }

            this.Cursor =Cursors.Default;
            toolTip1.SetToolTip(dataGridView1, actual + " files from " + textBoxZpl.Text + " added");


                // Rebinding after the list is complete makes the grid show all rows at once.
                // Clearing formatted makes the next tick autosize the columns again.
                dataGridView1.DataSource = sourceSongInfoList.list;
                formatted = false ;
                dataGridView1.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);

                // Sizes above 1e9 bytes are shown in GB, others in MB. For example, 2,500,000,000
                // bytes gives "2.50 GB" and 734,000,000 bytes gives "734.00 MB".
                if (totalSize > 1e9 )
                {
                    labelZplSize.Text = (totalSize / 1e9).ToString("F") + " GB";
                }
                else{
                    labelZplSize.Text = (totalSize / 1e6).ToString("F") + " MB";
                }
                
                
                labelZplSongs.Text = actual + " songs in zpl";

                // Polling resumes only on this success path; the outer catch returns with the
                // timer still off.
                timer1.Enabled = true;
                ib.Close();
        }

        /// <summary>
        /// A confirmed choice replaces the zpl path and reads the new playlist at once.
        /// </summary>
        private void buttonSelectZpl_Click(object sender, EventArgs e)
        {
            if (DialogResult.OK == (openFileDialog1.ShowDialog(this)))
            {
                textBoxZpl.Text = openFileDialog1.FileName;
                readZpl();
            }
        }

        /// <summary>
        /// FormClosing runs before FormClosed, so the mode index is in Settings before Save
        /// persists it. The saved pairs go to their own file here.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e) { zunplex.Properties.Settings.Default.SubDirTypeListboxIndex = selector1of5Types.SelectedIndex; writeSavedLinkToFile(); }
        private void MainForm_FormClosed(object sender, FormClosedEventArgs e) { zunplex.Properties.Settings.Default.Save(); }

        /// <summary>
        /// Rereads the current zpl, then autosizes right away if the read succeeded and turned the
        /// timer back on.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            readZpl();
            if (timer1.Enabled) { dataGridView1.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells); }
        }

        /// <summary>
        /// Even when the dialog is cancelled, the tooltip and free-space label are refreshed for
        /// whatever path is in the box. Errors from a missing folder are ignored.
        /// </summary>
        private void buttonFindTarget_Click(object sender, EventArgs e)
        {
            if (DialogResult.OK == (folderBrowserDialog1.ShowDialog(this)))
            {
                textBoxTarget.Text = folderBrowserDialog1.SelectedPath;
            }

            try
            {
                // Counts only the entries directly inside the target, not those in its subfolders.
                int files = System.IO.Directory.GetFiles(textBoxTarget.Text).Length;
                int dirs = System.IO.Directory.GetDirectories(textBoxTarget.Text).Length;
                toolTip1.SetToolTip(textBoxTarget, files + " files and " + dirs + " directorys found");

                System.IO.DriveInfo di = new System.IO.DriveInfo(textBoxTarget.Text);

                 

                labelDiskSpace.Text = (di.AvailableFreeSpace / 1e9).ToString("F") + " GB free";
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Runs periodically to colour the path boxes by existence and switch buttons on or off to
        /// match.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // The analyze buttons need a zunplex.xml from an earlier transfer. When the folder is
            // missing they are left as they were.
            if (System.IO.Directory.Exists(textBoxTarget.Text)) { textBoxTarget.ForeColor = System.Drawing.Color.LightGray;
                buttonAnalyzePlaylist.Enabled = buttonAnalyzeTarget.Enabled = System.IO.File.Exists(textBoxTarget.Text + zunplexXml); } 
            else { textBoxTarget.ForeColor = System.Drawing.Color.Red; toolTip1.SetToolTip(textBoxTarget, "Folder does not exist"); }

            if (System.IO.File.Exists(textBoxZpl.Text)) { textBoxZpl.ForeColor = System.Drawing.Color.LightGray ; toolTip1.SetToolTip(textBoxZpl, textBoxZpl.Text); }
            else { textBoxZpl.ForeColor = System.Drawing.Color.Red; toolTip1.SetToolTip(textBoxZpl, "File does not exist"); }

            // Its click disables Transfer, and it stays disabled while a copy runs, so RunWorkerAsync
            // is never called on a busy worker.
            if (backgroundWorkerCopy.IsBusy || textBoxTarget.Text == "" || !System.IO.Directory.Exists(textBoxTarget.Text) || textBoxZpl.Text == "" || !File.Exists(textBoxZpl.Text))
            {
                buttonTransfer.Enabled = false;
            }
            else { buttonTransfer.Enabled = true; }

            // Autosizes once after each rebind instead of on every tick.
            if (!formatted) { dataGridView1.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells); formatted = true; }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            loadSavedPairToolStripMenuItem.DropDownItems.Clear();

            try { Desktop.Open(textBoxTarget.Text); }
            catch (Exception ex) { MessageBox.Show(this, "Failed to open directory\r\n" + ex.Message); }
        }

        /// <summary>
        /// Deletes every subfolder, recursively, and then every file directly in the target, but
        /// only after a Yes. A failure stops partway with a message, and whatever was already
        /// deleted stays deleted.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            try
            {
                if (DialogResult.Yes == (MessageBox.Show(this, "Do you really want to delete all files and folders in " + textBoxTarget.Text + "?", "Important question", MessageBoxButtons.YesNo)))
                {

                    string[] dirs = System.IO.Directory.GetDirectories(textBoxTarget.Text);
                    foreach (string s in dirs) { System.IO.Directory.Delete(s, true); }

                    string[] files = System.IO.Directory.GetFiles(textBoxTarget.Text);
                    foreach (string s in files) { System.IO.File.Delete(s); }
                }
            }
            catch (Exception ex) { MessageBox.Show(this, "Failed to delete\r\n" + ex.Message); }
            finally { this.Cursor = Cursors.Default; }
        }

        /// <summary>
        /// Stores the pair in the application settings list and saves settings at once. This is
        /// separate from SavedLinkList and its XML file.
        /// </summary>
        private void buttonRemember_Click(object sender, EventArgs e)
        {
            zunplex.Properties.Settings.Default.remlist.Add(new SavedLink(textBoxZpl.Text, textBoxTarget.Text));
            zunplex.Properties.Settings.Default.Save();
        }

        /// <summary>
        /// The paths are passed as a copy at start, so editing the boxes during the run does not
        /// change the destination or the M3U name. The progress window gets the worker.
        /// </summary>
        private void buttonTransfer_Click(object sender, EventArgs e)
        {
            progress = new Progress(backgroundWorkerCopy);
            progress.Show();
            buttonTransfer.Enabled = false;
            backgroundWorkerCopy.RunWorkerAsync(new string[] { textBoxTarget.Text, textBoxZpl.Text });
        }

        /// <summary>
        /// Copies each grid row's file to destination plus a subfolder path chosen by
        /// selector1of5Types and numericSelectorNumber. It records a status per song, shows its
        /// choices to the progress window, and asks the user what to do on each failure.
        /// </summary>
        private void backgroundWorkerCopy_DoWork(object sender, DoWorkEventArgs e)
        {
            // Stays null unless an M3U is requested; the cancel paths check it before closing.
            StreamWriter m3uWriter = null;
            

            string destination = ((string[])e.Argument)[0];
            string zplFile = ((string[])e.Argument)[1];

            int counter = 0;
            int copied = 0;


            string[] pathTree = new string[20];
            StringBuilder newNamePath = new StringBuilder();

            // The timer is turned back on by every exit path below.
            SetTimerEnabled(false); //disable tooltips on dataGridView1, because they are too annoying

            if (checkBoxCreateM3U.Checked)
            {

                // The M3U takes the zpl's name and sits in the target root, and any old one is
                // replaced. For example, zpl "Road.zpl" with target "E:\Car" gives
                // "E:\Car\Road.M3U".
                if (File.Exists(destination + "\\" + Path.GetFileNameWithoutExtension(zplFile) + ".M3U"))
                { File.Delete(destination + "\\" + Path.GetFileNameWithoutExtension(zplFile) + ".M3U"); }

                m3uWriter = File.CreateText(destination + "\\" + Path.GetFileNameWithoutExtension(zplFile) + ".M3U");
            }


            for (int i = 0; i < dataGridView1.Rows.Count; i++)
            {
                 // Cancelling breaks out of the loop, so the M3U close, the zunplex.xml write and
                 // the summary below still run.
                 if (backgroundWorkerCopy.CancellationPending) { SetTimerEnabled(true); break; } 
                // Cleared for each song, because the path parts are appended or inserted into it.
                newNamePath.Length = 0;
                string sourceZplItem = dataGridView1.Rows[i].Cells["FullSourcePath"].Value.ToString();
                SetTextFrom(sourceZplItem);

                SetTextNumbers((i + 1) +" / " +dataGridView1.Rows.Count);

                // Integer percent of rows started. For example, the third of eight rows gives 300
                // / 8 = 37.
                progressSetVal(((i + 1) * 100 / dataGridView1.Rows.Count));


                // counter counts rows attempted; a Retry takes one off again, so counter minus
                // copied is the skipped count in the summary.
                counter++;

                try
                {

                    // Splits the source directory into parts, with the drive first. For example,
                    // "C:\Music\Artist\Album\song.mp3" gives ["C:", "Music", "Artist", "Album"],
                    // so Length is 4.
                    pathTree = Path.GetDirectoryName(sourceZplItem).Replace("\\\\", "\\").Split(Path.DirectorySeparatorChar);
                    int loop = 0;


                    // The number is enabled only for modes 0, 1 and 4. A value above the part
                    // count is thrown here and handled like a copy failure.
                    if (numericSelectorNumber.Enabled)
                    {
                        loop = (int)numericSelectorNumber.Value;

                        if (numericSelectorNumber.Value > pathTree.Length)
                        {
                            throw new Exception("Selected number of folder steps deepness is not available in source path");
                        }
                    }

                    // Mode 1 keeps the last N folders. With N = 2 and the parts above, loop goes 4
                    // to "Album\", then 3 prepends "Artist\", and stops at 2, giving
                    // "Artist\Album\".
                    if (selector1of5Types.SelectedIndex == 1)
                    {
                         loop = pathTree.Length;

                        while(loop > (pathTree.Length - numericSelectorNumber.Value))
                        {
                            
                            newNamePath.Insert(0, pathTree[loop-1] + "\\");
                            loop--;
                        }

                    }
                    else
                    {
                        // Mode 0 starts after the drive and the first N folders: N = 1 gives
                        // "Artist\Album\". Mode 3 has loop 0 and copies the whole path, drive
                        // included, and the drive is then stripped below.
                        if (selector1of5Types.SelectedIndex == 0) { loop = (int)numericSelectorNumber.Value + 1; }

                        if (selector1of5Types.SelectedIndex == 0 || selector1of5Types.SelectedIndex == 3 //...means repeat source path entirely in target as is
                            ) while (loop < pathTree.Length) { newNamePath.Append(pathTree[loop] + "\\"); loop++; }

                        // Mode 4 takes only the single part at index N: N = 2 gives "Artist\".
                        // Mode 2 appends nothing, so its files land directly in the destination.
                        if (selector1of5Types.SelectedIndex == 4)
                        {
                            newNamePath.Append(pathTree[loop] + "\\"); 
                        }

                        if (newNamePath.Length > 1 && newNamePath[1] == ':') { newNamePath.Remove(0, 2); }    // if only the drive is left from the path, drop it
                    }


                    // The status is set to "failed" before any step that can throw. A skip or a
                    // successful copy overwrites it further down.
                    dataGridView1.Rows[i].Selected = true;
                    sourceSongInfoList.list[i].Status = "failed";
                    string targetPath = destination + "\\" + newNamePath.ToString() + Path.GetFileName(sourceZplItem);
                    SetTextTo(targetPath);

                    // The line is written before the existence check and the copy, so songs that
                    // are skipped or fail are listed too. The path is relative to the M3U's
                    // folder.
                    if (checkBoxCreateM3U.Checked ) { m3uWriter.WriteLine(newNamePath.ToString() + Path.GetFileName(sourceZplItem)); }

                    // Kept so the analyze buttons can find the song in the target later.
                    sourceSongInfoList.list[i].targetRelativePath = newNamePath.ToString() + Path.GetFileName(sourceZplItem);

                    // When the folder has just been created, the file cannot exist yet, so the
                    // overwrite check is needed only in the else branch.
                    if (!System.IO.Directory.Exists(destination + "\\" + newNamePath.ToString()))
                    {
                        System.IO.Directory.CreateDirectory(destination + "\\" + newNamePath.ToString());
                    }

                    else
                    {
                        // Without forced overwrite, an existing file is marked skipped, is not
                        // counted as copied, and is not touched.
                        if (!checkBoxForceOverwrite.Checked
                            && System.IO.File.Exists(destination + "\\" + newNamePath.ToString() + System.IO.Path.GetFileName(sourceZplItem)))
                        {
                            sourceSongInfoList.list[i].Status = "skipped";
                    
                            continue;
                        }
                    }

                    // The overwrite flag follows the checkbox, so with it off an existing file
                    // makes Copy throw.
                    File.Copy(sourceZplItem, targetPath, checkBoxForceOverwrite.Checked);
                    sourceSongInfoList.list[i].Status = "copied";
                    copied++;
               }
                catch (Exception ex)
                {

                    // The dialog's answer is read from the static CopyFailedDialog.result. Cancel,
                    // and any unknown value, close the progress window and the M3U and return,
                    // with no zunplex.xml write and no summary. Retry steps i and counter back so
                    // the same row runs again. Skip moves on.
                    new CopyFailedDialog("Failed to copy " + destination + "\\" + Path.GetFileName(sourceZplItem) + ":\r\n" + ex.Message);
                    switch (CopyFailedDialog.result)
                    {
                        case 0: progressClose(); SetTimerEnabled(true); if (m3uWriter != null) { m3uWriter.Close(); } return; //Cancel
                        case 1: i--; counter--; break; //Retry
                        case 2: continue; //Skip
                        default: progressClose(); SetTimerEnabled(true); if (m3uWriter != null) { m3uWriter.Close(); } return;
                    }
                }
            }

          
            SetTimerEnabled(true);
            if(checkBoxCreateM3U.Checked){m3uWriter.Close();}
            // Stores the origin zpl and the folder mode and number with the statuses, so later
            // analysis and textBoxTarget_TextChanged can compare against them.
            if (checkBoxKeepTrackOfDels.Checked)
            {
                sourceSongInfoList.zplOriginPath = zplFile;
                sourceSongInfoList.OneOfFiveSetting = selector1of5Types.SelectedIndex;
                sourceSongInfoList.FolderPathAmount = numericSelectorNumber.Value;
                writeZunplexXmlToTarget(destination + "\\\\zunplex.xml", sourceSongInfoList);
            }

            // Rebinding makes the grid show the new Status values.
            UpdateDataSource();
            progressClose();
            SetTimerEnabled(true);

            // Invoke runs the message box on the window's thread and blocks the worker until it is
            // dismissed.
            this.Invoke(new MessageBoxDelegate(ShowMessageBox), new object[] { "Copy finished!\r\nCopied: " + copied + " / Skipped " + (counter - copied), "zunplex", MessageBoxButtons.OK}); 
        }

        /// <summary>
        /// Calls itself again through Invoke when it is reached from another thread, so it can be
        /// used from the worker.
        /// </summary>
        private void ShowMessageBox(string msg,string title, MessageBoxButtons butns)
        {  
            if (this.InvokeRequired)
            {
                MessageBoxDelegate d = new MessageBoxDelegate(ShowMessageBox);
                this.Invoke(d, new object[] { msg,title,butns}); 
                return;
            }
            MessageBox.Show(this, msg, title, butns, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Invoke blocks the calling worker until the window thread has changed the timer.
        /// </summary>
        private void SetTimerEnabled(bool enabled)
        {
            // The timer belongs to the window's thread, so the copy worker switches it there.
            this.Invoke((MethodInvoker)delegate { timer1.Enabled = enabled; });
        }

        /// <summary>
        /// Same pattern as the other setters: when the label belongs to another thread, the method
        /// calls itself again through progress.Invoke, which waits until the text is set.
        /// </summary>
        private void SetTextFrom(string text)
        {
            if (progress.labelFrom.InvokeRequired)
            {
                SetTextCallback d = new SetTextCallback(SetTextFrom);
                progress.Invoke(d, new object[] { text });
            }
            else
            {
                progress.labelFrom.Text = text;
            }
        }

        private void SetTextTo(string text)
        {
            if (progress.labelTo.InvokeRequired)
            {
                SetTextCallback d = new SetTextCallback(SetTextTo);
                progress.Invoke(d, new object[] { text });
            }
            else
            {
                progress.labelTo.Text = text;
            }
        }

        private void SetTextNumbers(string text)
        {
            if (progress.labelNumbers.InvokeRequired)
            {
                SetTextCallback d = new SetTextCallback(SetTextNumbers);
                progress.Invoke(d, new object[] { text });
            }
            else
            {
                progress.labelNumbers.Text = text;
            }
        }

        /// <summary>
        /// BeginInvoke queues the close without waiting, so the worker does not block on the window
        /// closing.
        /// </summary>
        private void progressClose()
        {
            if (progress.InvokeRequired)
            {
                progress.BeginInvoke((MethodInvoker)delegate { progress.Close(); });
            }
            else
            {
                progress.Close();
            }
        }

        /// <summary>
        /// Exceptions are swallowed, for instance when the progress window is already closed, so a
        /// progress update never stops the copy.
        /// </summary>
        private void progressSetVal(int val)
        {
            try
            {
                if (progress.progressBar1.InvokeRequired)
                {
                    SetProgressValueCallback d = new SetProgressValueCallback(progressSetVal);
                    progress.Invoke(d, new object[] { val });
                }
                else
                {
                    progress.progressBar1.Value = val;
                }
            }
            catch {}
        }

        /// <summary>
        /// Marshalled through the progress window's Invoke. Setting null and then the list makes
        /// the grid reread every row, and any error is ignored.
        /// </summary>
        private void UpdateDataSource()
        {
            try
            {
                if (dataGridView1.InvokeRequired)
                {
                    UpdateDataSourceCallback d = new UpdateDataSourceCallback(UpdateDataSource);
                    progress.Invoke(d);
                }
                else
                {
                    dataGridView1.DataSource = null;
                    dataGridView1.DataSource = sourceSongInfoList.list;
                    formatted = false;
                }
            }
            catch (Exception)
            {
            }

        }


        /// <summary>
        /// Deletes an existing zunplex.xml under the target box's folder, then creates or truncates
        /// the file at path and serializes sil into it. On failure it shows the message and returns
        /// false.
        /// </summary>
        private bool writeZunplexXmlToTarget(string path, SongInfoList sil)
        {
            InfoBubble ib = new InfoBubble("Writing changed playlist as zunplex.xml....",this);
            if (System.IO.File.Exists(textBoxTarget.Text + @"\\zunplex.xml")) { System.IO.File.Delete(textBoxTarget.Text + @"\\zunplex.xml"); }
            try
            {
                System.IO.FileStream fs = new System.IO.FileStream(path, System.IO.FileMode.Create);
                xmlSerSil.Serialize(fs, sil);
                fs.Close();
            }
            catch (Exception ex)
            {
                ib.Close();
                MessageBox.Show(this, "Failed to write zunplex.xml:\r\n" + ex.Message);
                return false;
            }

            ib.Close();
            return true;
        }

        private bool writeM3uPlaylistToTarget(string path, string playlistName, SongInfoList sil)
        {
            InfoBubble ib = new InfoBubble("Writing M3U playlist",this);
            if (System.IO.File.Exists(textBoxTarget.Text + "\\" + playlistName)) { System.IO.File.Delete(textBoxTarget.Text + "\\" + playlistName); }
            try
            {
                System.IO.FileStream fs = new System.IO.FileStream(path, System.IO.FileMode.Create);
                fs.Close();
            }
            catch (Exception ex)
            {
                ib.Close();
                MessageBox.Show(this, "Failed to write M3U playlist\r\n" + ex.Message);
                return false;
            }

            ib.Close();
            return true;
        }

        /// <summary>
        /// Serializes SavedLinkList to the saved-pair file in the working directory; failures show
        /// a message and return false.
        /// </summary>
        private bool writeSavedLinkToFile()
        {
            if (System.IO.File.Exists(textBoxTarget.Text + @"\.\zunplexSavedLinks.xml")) { System.IO.File.Delete(textBoxTarget.Text + @"\.\zunplexSavedLinks.xml"); }
            try
            {
                // FileMode.Create truncates any existing file, so the list fully replaces the old
                // content.
                System.IO.FileStream fs = new System.IO.FileStream(zunplexSLL, System.IO.FileMode.Create);
                xmlSerSLL.Serialize(fs, SavedLinkList);
                fs.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Failed to write savedLink file\r\n" + ex.Message);
                return false;
            }

            return true;
        }


        /// <summary>
        /// Checks that each song the record lists as copied or skipped still exists under the
        /// target, and offers to remove each missing one from the zpl.
        /// </summary>
        private void buttonAnalyzeTarget_Click(object sender, EventArgs e)
        {

            // Stays true only when no song is missing.
            bool fine = true;
            timer1.Enabled = false;

            SongNotFoundDialogResult sndr = new SongNotFoundDialogResult();
            // ReadTargetSongInfoList turns the timer back on itself when it returns false.
            if (!ReadTargetSongInfoList()) { return; }
            ArrayList not = new ArrayList();
            InfoBubble ib = new InfoBubble("Analyzing target files....", this);
            foreach (SongInfo si in targetSongInfoList.list)
            {
                // Songs whose status is "failed" were never placed in the target, so they are not
                // checked.
                if (si.Status == "copied" || si.Status == "skipped")
                    if(!File.Exists(textBoxTarget.Text + @"\" + si.targetRelativePath))
                    {
                       not.Add(si);
                    }
            }


            // Holds the names still to be handled. The first entry is removed after each song, so
            // each dialog lists the remaining ones with the current song on top.
            ListBox lstBox = new ListBox();
       

           foreach(SongInfo song in not)
           {
               lstBox.Items.Add(song.targetRelativePath);
           }

            ib.Close();

            foreach (SongInfo song in not)
            {
                 fine = false; 
              

                    if (!sndr.doAlways)
                    {
                       SongNotFoundDialog a = new SongNotFoundDialog("The song", song.targetRelativePath, "is missing in target. Do you want to remove it from your zpl?",not.Count.ToString() + " missing");
                        a.listBox1.Items.AddRange(lstBox.Items);
                        a.listBox1.SelectedIndex = 0;
                        sndr = a.ShowIt(this);
                        if (sndr.quit) { Environment.Exit(0); }
                    }
                
                // The zpl lines are matched on the relative target path. The record entry is then
                // found by file name and removed only if the zpl edit went through.
                if (sndr.deleteSong)
                {
                    if (removeSongFromZpl(song.targetRelativePath, false))
                    {
                       int t = FindSongIndex(Path.GetFileName(song.FullSourcePath), targetSongInfoList);

                       if (t != -1) { targetSongInfoList.list.RemoveAt(t); }

                    }     
                }

                    lstBox.Items.RemoveAt(0);
                
            }                
        

          // Rereads the zpl so the grid reflects the lines removed above.
          readZpl();
            
            // The record, possibly shortened, is written back to the target's zunplex.xml.
            writeZunplexXmlToTarget(textBoxTarget.Text + @"\\zunplex.xml", targetSongInfoList);
          


                if (fine) { MessageBox.Show(this, "Everything is fine"); }
                else { writeZunplexXmlToTarget(textBoxTarget.Text + @"\\zunplex.xml", targetSongInfoList);}

                timer1.Enabled = true;

        }

        /// <summary>
        /// The reverse check: finds songs in the target record whose file name no longer occurs in
        /// any source path of the current playlist, and offers to delete them from the target disk
        /// and from the record.
        /// </summary>
        private void buttonAnalyzePlaylist_Click(object sender, EventArgs e)
        {
            ArrayList not = new ArrayList();
            bool fine = true;
           timer1.Enabled = false;

            SongNotFoundDialogResult sndr = new SongNotFoundDialogResult();
            if (!ReadTargetSongInfoList()) { return; }

            InfoBubble ib = new InfoBubble("Analyzing playlist elements...",this);
            foreach (SongInfo si in targetSongInfoList.list)
            {
                // Matching is by substring of the source path, not by equality.
                if (FindSong(Path.GetFileName(si.FullSourcePath), sourceSongInfoList) == null) { not.Add(si); }
            }

            ListBox lstBox = new ListBox();


            foreach (SongInfo song in not)
            {
                lstBox.Items.Add(song.targetRelativePath);
            }

            ib.Close();

            foreach (SongInfo song in not)
            {
                fine = false;


                if (!sndr.doAlways)
                {
                    SongNotFoundDialog a = new SongNotFoundDialog("The song", song.targetRelativePath, " is now missing in the playlist. Do you want to remove it from your target?",not.Count.ToString() + " missing");
                    a.listBox1.Items.AddRange(lstBox.Items);
                    a.listBox1.SelectedIndex = 0;
                    sndr = a.ShowIt(this);
                    if (sndr.quit) { Environment.Exit(0); }

                }

                // A failed delete shows a message, but the record entry is still looked up and
                // removed.
                if (sndr.deleteSong)
                {

                    
                    try
                    {
                        File.Delete(textBoxTarget.Text + "\\" + song.targetRelativePath);
                    }
                    catch (Exception)
                    {
                        MessageBox.Show(this, "Failed to delete " + song.targetRelativePath);
                    }
                   // Searches the record for a source path containing the relative target path; -1
                   // leads to the message below.
                   int i = FindSongIndex(song.targetRelativePath, targetSongInfoList);
                   if (i != -1) { targetSongInfoList.list.RemoveAt(i); }
                   else { MessageBox.Show(this, "Failed to find the song in the playlist"); }
                }

                lstBox.Items.RemoveAt(0);

            }


            // The record is written only when something was missing.
            if (fine) { MessageBox.Show(this, "Everything is fine"); }
            else { 
                 writeZunplexXmlToTarget(textBoxTarget.Text + @"\\zunplex.xml", targetSongInfoList); }

            timer1.Enabled = true;
            
        }

        /// <summary>
        /// Loads the target record and settles which zpl to compare with. It returns true to go on,
        /// or false after a read failure or a cancel, with the timer re-enabled in both false
        /// cases.
        /// </summary>
        private bool ReadTargetSongInfoList()
        {
            InfoBubble ib = new InfoBubble("Analyzing playlist...", this);
            try
            {

                using (System.IO.StreamReader reader = new System.IO.StreamReader(textBoxTarget.Text + zunplexXml))
                { targetSongInfoList = (SongInfoList)xmlSerSil.Deserialize(reader); }
            }

            catch (Exception ex)
            {
                ib.Close();
                MessageBox.Show(this, "Failed to read from zuplex.xml\r\n" + ex.Message);
                timer1.Enabled = true;
                return false;
            }

            ib.Close();


           

            // The comparison is exact, so the same path with different letter case counts as
            // another zpl.
            if (targetSongInfoList.zplOriginPath != textBoxZpl.Text)
           {
               if (File.Exists(targetSongInfoList.zplOriginPath) == false)
               {
                   DialogResult drx;
                  drx = MessageBox.Show(this, "The origin of the songs is not the selected zpl, but the original zpl\r\n(" +targetSongInfoList.zplOriginPath+ ")\r\n does not exist anymore\r\nDo you want to compare files in target with the selected zpl?", "zunplex question", MessageBoxButtons.OKCancel);
                   
                   // When the origin zpl is gone, OK only allows going on; the Yes/No/Cancel
                   // choice below is still asked.
                   if(DialogResult.OK != drx) {timer1.Enabled = true; return false; }
               }

            DialogResult dr = MessageBox.Show(this, "The origin of the songs in target is is \r\n(" + targetSongInfoList.zplOriginPath + ")\r\n but you have selected another zpl (" + Path.GetFileName(textBoxZpl.Text) + ")\r\n\r\nDo you want to compare files in target with the selected zpl? -> Choose <YES>" + "\r\n\r\nDo you want to compare files in target with the original zpl? -> Choose <NO>\r\nPress Cancel to abort comparing", "zunplex question", MessageBoxButtons.YesNoCancel);
            
            // "No" switches the zpl box to the original playlist and reads it, and that becomes the
            // saved setting through the data binding.
            if (DialogResult.No == dr) { textBoxZpl.Text = targetSongInfoList.zplOriginPath; readZpl(); }
            if (DialogResult.Cancel == dr) { timer1.Enabled = true; return false; }

           
            }
            return true;
        }

        /// <summary>
        /// Returns the index of the first entry whose FullSourcePath contains the given text, or -1
        /// when none does.
        /// </summary>
        private int FindSongIndex(string songTitle, SongInfoList sil)
        {
            return sil.list.FindIndex(delegate(SongInfo song) { return song.FullSourcePath.Contains(songTitle); });
        }

        /// <summary>
        /// Like FindSongIndex, but returns the entry itself, or null when none matches.
        /// </summary>
        private SongInfo FindSong(string songTitle, SongInfoList sil)
        {
            return sil.list.Find(delegate(SongInfo song) { return song.FullSourcePath.Contains(songTitle); });

        }

        /// <summary>
        /// Edits the zpl as plain text lines, not as XML: every line containing songpath is
        /// dropped. With one match nothing is asked. For example, 120 lines with one match leave
        /// 119, which is not below 119. Two matches leave 118, which triggers the question, and No
        /// returns false without writing. With no match the file is written back unchanged and true
        /// is returned.
        /// </summary>
        private bool removeSongFromZpl(string songpath, bool rereadZpl)
        {
            string path = textBoxZpl.Text;

            ArrayList content = new ArrayList();
            string[] zplOldText;
            zplOldText = System.IO.File.ReadAllLines(path);
            

            foreach (string s in zplOldText)
            { if (!s.Contains(songpath)) { content.Add(s); }; }

            if (content.Count < zplOldText.Length - 1)
            {
                DialogResult dr = MessageBox.Show(this, "The song " + Path.GetFileName(songpath) + " was found more than once in zpl. Delete them all?", "zunplex", MessageBoxButtons.YesNo);

                if (dr != DialogResult.Yes) { return false; }
            }

            System.IO.File.WriteAllLines(path, content.ToArray(typeof(string)) as string[]);
            
            if (rereadZpl) { readZpl(); }
            return true;
        }

        /// <summary>
        /// Makes every grid column sortable by clicking its header.
        /// </summary>
        private void button5_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewColumn c in dataGridView1.Columns) { c.SortMode = DataGridViewColumnSortMode.Automatic; }
        }

        /// <summary>
        /// The folder number applies only to modes 0, 1 and 4, which are the ones that read it in
        /// the copy worker.
        /// </summary>
        private void selector1of5Types_SelectedItemChanged(object sender, EventArgs e)
        {
            numericSelectorNumber.Enabled = selector1of5Types.SelectedIndex < 2 || selector1of5Types.SelectedIndex == 4;
        }
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Desktop.Open("http://project-site.example/");
        }

        /// <summary>
        /// e.X and e.Y are relative to the cell, so the cell rectangle's corner is added to place
        /// the menu in grid coordinates. A right click sets selectedSong and a left click sets
        /// clickedSong; header cells (index -1) are ignored.
        /// </summary>
        private void dataGridView1_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && e.Button== MouseButtons.Right)
            {
                Rectangle r =   dataGridView1.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, true);
                contextMenuStripSongInCell.Show(dataGridView1, r.Left + e.X, r.Top + e.Y);
                selectedSong = e.RowIndex;
            }
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && e.Button == MouseButtons.Left)
            {clickedSong = e.RowIndex; }
        }

        /// <summary>
        /// Column 0's value is used as the song path; after confirmation, its zpl lines are removed
        /// and the playlist is reread.
        /// </summary>
        private void deleteFromZplListToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (DialogResult.OK == MessageBox.Show(this, "Do you want to delete \r\n" + System.IO.Path.GetFileName(dataGridView1.Rows[selectedSong].Cells[0].Value.ToString()) + "\r\nfrom playlist?", "Delete song?", MessageBoxButtons.OKCancel))
            { removeSongFromZpl(dataGridView1.Rows[selectedSong].Cells[0].Value.ToString(), true); }
        }

        private void playSongToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Desktop.Open(dataGridView1.Rows[selectedSong].Cells[0].Value.ToString());
        }

        /// <summary>
        /// Deletes the source file, then removes its lines from the zpl and rereads the playlist.
        /// </summary>
        private void deleteSongFromHardDiskToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (DialogResult.OK == MessageBox.Show(this, "Do you really want to delete the file of the song\r\n" + System.IO.Path.GetFileName(dataGridView1.Rows[selectedSong].Cells[0].Value.ToString()) + "\r\nfrom your hard disk?", "Delete source file of a song?", MessageBoxButtons.OKCancel))
            { System.IO.File.Delete(dataGridView1.Rows[selectedSong].Cells[0].Value.ToString()); removeSongFromZpl(dataGridView1.Rows[selectedSong].Cells[0].Value.ToString(), true); }
        }

        private void button3_Click(object sender, EventArgs e)
        {
            // -1 means no row was clicked yet.
            if (clickedSong == -1) { return; }
            PlaySong(dataGridView1.Rows[clickedSong].Cells[0].Value.ToString());
        }

        private void PlaySong(string song)
        {
            // The song is opened under the fixed alias MediaFile, which StopSong closes first, so a
            // song still playing makes way. The path is quoted so that spaces are allowed.
            StopSong();
            mciSendString(@"open """ + song + @""" type mpegvideo alias MediaFile", null, 0, System.IntPtr.Zero);
            mciSendString("play MediaFile", null, 0, System.IntPtr.Zero);

        }

        /// <summary>
        /// The MCI return code is not checked, so closing when nothing is open has no effect here.
        /// </summary>
        private void StopSong()
        {
            mciSendString("close MediaFile", null, 0, System.IntPtr.Zero);

        }

        private void button5_Click_1(object sender, EventArgs e)
        {
            StopSong();
        }

        /// <summary>
        /// Adds the current pair only if no entry has both the same zpl and the same target. It
        /// reaches the file when the form closes.
        /// </summary>
        private void saveCurrentPairToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (textBoxTarget.Text == "" || textBoxZpl.Text == "") { MessageBox.Show("You must first select both playlist and target folder"); return; }

            if (SavedLinkList.Find(delegate(SavedLink s) { return s.sourcePath == textBoxZpl.Text && s.targetPath == textBoxTarget.Text; }) == null)
            {
                SavedLinkList.Add(new SavedLink(textBoxZpl.Text, textBoxTarget.Text));
                AddPairToDropDownContextmenuList(textBoxZpl.Text, textBoxTarget.Text);

            }
            else
            {
                MessageBox.Show("This pair of zpl & target already exists in the savedLink list");
            }

        }

        private void buttonSaveLink_Click(object sender, EventArgs e)
        {
            
            // Shows the menu at the mouse position in screen coordinates.
            contextMenuStripSaveLink.Show(Cursor.Position.X, Cursor.Position.Y);
        }



        /// <summary>
        /// The item text "zpl &gt; target" is what pairItem_Click splits to get the two paths back.
        /// </summary>
        private void AddPairToDropDownContextmenuList(string zplPath, string target)
        {
            ToolStripMenuItem pairItem = new ToolStripMenuItem();
            loadSavedPairToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { pairItem });

            pairItem.Name = zplPath;
            pairItem.Size = new System.Drawing.Size(152, 22);
            pairItem.Text = zplPath + " > " + target;
            pairItem.ToolTipText = "Click to load the playlist/target pair into zunplex texboxes";
            pairItem.Click += new System.EventHandler(this.pairItem_Click);

        }

        private void pairItem_Click(object sender, EventArgs e)
        {
            // ToolStripItem.ToString returns the item's Text, so splitting at '>' and trimming the
            // spaces around it gives the zpl and target paths.
            textBoxZpl.Text = sender.ToString().Split('>')[0].Trim();
            textBoxTarget.Text = sender.ToString().Split('>')[1].Trim();

            // Setting the target box first also fires textBoxTarget_TextChanged, which can offer
            // to adopt the target's saved folder mode.
            readZpl();
        }

        /// <summary>
        /// Any read failure, such as the file not existing yet, returns early and leaves the list
        /// and menu empty.
        /// </summary>
        private void ReadSavedLinkList()
        {
            try
            {

                using (System.IO.StreamReader reader = new System.IO.StreamReader(zunplexSLL))
                { SavedLinkList = (List<SavedLink>)xmlSerSLL.Deserialize(reader); }
            }
            catch { return; }

            foreach (SavedLink sl in SavedLinkList)
            { AddPairToDropDownContextmenuList(sl.sourcePath, sl.targetPath); }

        }

        private void deleteCurrentSetFromSavedConnectionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Find returns null when the pair is not saved, and Remove(null) then removes nothing.
            // The menu is rebuilt from the remaining list.
            SavedLinkList.Remove(SavedLinkList.Find(delegate(SavedLink l) { return l.sourcePath == textBoxZpl.Text && l.targetPath == textBoxTarget.Text; }));
            loadSavedPairToolStripMenuItem.DropDownItems.Clear();
            foreach (SavedLink sl in SavedLinkList)
            { AddPairToDropDownContextmenuList(sl.sourcePath, sl.targetPath); }
        }

        private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Desktop.Open("mailto:author@mail.example");
        }

        /// <summary>
        /// Runs on every change of the target text. When the folder holds a readable zunplex.xml
        /// whose folder mode or number differs from the current one, it offers to switch to the
        /// values of the last transfer; otherwise it returns silently.
        /// </summary>
        private void textBoxTarget_TextChanged(object sender, EventArgs e)
        {
            SongInfoList si;

            try
            {
                using (System.IO.StreamReader r = new System.IO.StreamReader(textBoxTarget.Text + zunplexXml))
                { si = (SongInfoList)xmlSerSil.Deserialize(r); }
            }
            catch (Exception)
            {
               return;
            }

            if (si.OneOfFiveSetting != selector1of5Types.SelectedIndex || numericSelectorNumber.Value != si.FolderPathAmount)
            {
                DialogResult dr = MessageBox.Show(this, "The setting for folder creation in target is different than used while transfering last time\r\n\r\nDo you want to have the setting set to the type of last transfer?\r\n"
                    , "zunplex question", MessageBoxButtons.YesNo);

                if (DialogResult.Yes == dr) { selector1of5Types.SelectedIndex = si.OneOfFiveSetting; numericSelectorNumber.Value = si.FolderPathAmount; }
            }
            
        }

        /// <summary>
        /// Raised on the window's thread once the worker ends, including after the early returns in
        /// DoWork.
        /// </summary>
        private void backgroundWorkerCopy_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) { timer1.Enabled = true;  }



        /// <summary>
        /// Public fields and a parameterless constructor let XmlSerializer read and write it;
        /// instances go both into SavedLinkList and into the settings list.
        /// </summary>
        public class SavedLink
        {
            public SavedLink() {  } 
            public SavedLink(string sourcePath, string targetPath)  
            {this.sourcePath = sourcePath;this.targetPath = targetPath; }
            public string sourcePath;
            public string targetPath;
        }
    }
}
