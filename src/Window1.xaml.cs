/*
 * Runs a glass-backed rich text editor that reads and writes .rtf files as RTF and any other file
 * as plain text. The filePath field links the commands: Open, a command-line argument and Save As
 * set it, New clears it, and Save reads it to choose between writing in place and showing the Save
 * As dialog. The file extension, compared in upper case, picks the format both when reading and
 * when writing. The formatting handlers apply font, size, color and alignment to the current
 * selection, and most handlers hand focus back to the editor when done.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace GlassNotes
{
    /// <summary>
    /// Interaction logic for Window1.xaml
    /// </summary>
    public partial class Window1 : Window
    {
        /// <summary>
        /// Null after New, or empty, means "no file yet", so Save falls back to Save As. A cancelled
        /// dialog keeps the known path.
        /// </summary>
        string filePath;

        public Window1()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            GlassLib.Dwm.Glass[this].Enabled = true;

            //"-1" lets the glass extend through entire form, regardless of borders
            GlassLib.Dwm.Glass[this].Margins = new Thickness(-1);

            //load filename passed in
            String[] param = Environment.GetCommandLineArgs();
            // GetCommandLineArgs puts the program path at index 0, so index 1 holds the first
            // argument, the file to open; any further arguments are ignored.
            if (param.Length > 1)
            {
                try
                {
                    // If the file does not exist, ReadFile loads nothing, but the path and title
                    // below are still set, so a later Save creates that file.
                    ReadFile(param[1]);
                    // Save then writes back to the opened file, as after Open.
                    filePath = param[1];
                    this.SetTitle(System.IO.Path.GetFileName(filePath));
                }
                catch (ArgumentException ex)
                {
                    // A damaged .rtf file is not loaded, and its path is not kept.
                    MessageBox.Show(ex.Message, "Open", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            // Focus goes to the editor so typing can start at once.
            this.richTextBox1.Focus();
        }

        private void New_Click(object sender, RoutedEventArgs e)
        {
            // The dialog defaults to No, so pressing Enter keeps the current text; only an
            // explicit Yes clears it.
            if (MessageBox.Show("Are you sure you want to start a new file? All unsaved work will be lost.",
                "New File", MessageBoxButton.YesNo, MessageBoxImage.Exclamation,
                MessageBoxResult.No) == MessageBoxResult.Yes)
            {
                //"New" pressed, clearing document
                richTextBox1.Document.Blocks.Clear();
                this.ResetTitle();
                // A null path sends the next Save to the Save As dialog instead of overwriting the
                // last file.
                filePath = null;
            }
            this.richTextBox1.Focus();
        }

        private void About_Click(object sender, RoutedEventArgs e)
        {
            ShowAboutDialog();
            this.richTextBox1.Focus();
        }

        private void ShowAboutDialog()
        {
            Window2 ab = new Window2();

            //show glassy about dialog
            ab.ShowDialog();
        }

        #region file_menu

        private void mnuOpen(object sender, RoutedEventArgs e)
        {
            OpenFileCommand();
            this.richTextBox1.Focus();
        }

        private void OpenFileCommand()
        {
            System.Windows.Forms.OpenFileDialog fileDlg = new System.Windows.Forms.OpenFileDialog();
            fileDlg.Filter = "Rich Text Files|*.rtf|Text Files|*.txt|All|*.*";
            // FilterIndex is 1-based, so 3 preselects the All filter.
            fileDlg.FilterIndex = 3;
            fileDlg.ShowDialog();
            try
            {
                ReadFile(fileDlg.FileName);
            }
            catch (ArgumentException ex)
            {
                // A damaged .rtf file leaves the document, its path and its title as they were.
                MessageBox.Show(ex.Message, "Open", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            // A cancelled dialog leaves FileName empty. ReadFile then does nothing because
            // File.Exists("") is false, and the known path stays.
            if (fileDlg.FileName != "")
                filePath = fileDlg.FileName;

            // SafeFileName is the name without its folder, so the title shows only the file name,
            // for example "GlassNotes - notes.rtf".
            if (fileDlg.SafeFileName != "")
                this.SetTitle(fileDlg.SafeFileName);

            this.richTextBox1.Focus();
        }

        private void ReadFile(string path)
        {
            // A missing path, including the empty name from a cancelled dialog, makes this a no-op
            // with no exception.
            if (System.IO.File.Exists(path))
            {
                //found file, extract extension
                string ext = System.IO.Path.GetExtension(path);
                // Upper-casing lets .rtf, .Rtf and .RTF all match; every other extension, or none
                // at all, is read as plain text.
                ext = ext.ToUpper();
                if (ext == ".RTF")
                {
                    // The range covers the whole document, so Load replaces all existing content
                    // with the file's content.
                    TextRange range = new TextRange(richTextBox1.Document.ContentStart,
                        richTextBox1.Document.ContentEnd);
                    // Load throws on a damaged file, and using still closes the stream.
                    using (System.IO.FileStream fStream = new System.IO.FileStream(path, System.IO.FileMode.Open))
                        range.Load(fStream, DataFormats.Rtf);
                }
                else
                {
                    System.IO.StreamReader reader = new System.IO.StreamReader(path);
                    // Selecting everything and then setting Selection.Text replaces the whole
                    // document with the file's raw text, dropping any earlier formatting.
                    richTextBox1.SelectAll();
                    richTextBox1.Selection.Text = reader.ReadToEnd();
                    reader.Close();
                }
                richTextBox1.Focus();
            }
        }

        private void mnuSave(object sender, RoutedEventArgs e)
        {
            this.ProcessSaveCommand();
            this.richTextBox1.Focus();
        }

        /// <summary>
        /// Save keeps the format implied by the known path: a .rtf path is written as RTF and any
        /// other path as plain text, without asking the user.
        /// </summary>
        private void ProcessSaveCommand()
        {
            if (filePath == null || filePath == "")
            {
                // no file name yet, perform saveAs behavior
                ShowSaveDialog();
            }
            else
            {
                //existing file name
                if (System.IO.Path.GetExtension(filePath).ToUpper() == ".RTF")
                    SaveRichFile(filePath);
                else
                    SaveOtherFile(filePath);
            }
        }

        private void ShowSaveDialog()
        {
            System.Windows.Forms.SaveFileDialog saveFile =
                    new System.Windows.Forms.SaveFileDialog();
            saveFile.Filter = "Rich Text File|*.rtf|Text Document|*.txt|All|*.*";
            // FilterIndex 2 preselects Text Document; the format actually written is decided below
            // from the extension of the chosen name.
            saveFile.FilterIndex = 2;
            saveFile.ShowDialog();
            // A cancelled dialog leaves FileName empty, and the known path stays.
            if (saveFile.FileName == "")
                return;
            // The path is stored before writing so later Saves go to the same file; the title is
            // then set from the full path, not just the file name as Open does.
            filePath = saveFile.FileName;

            //get file extension
            string ext = System.IO.Path.GetExtension(filePath);
            ext = ext.ToUpper();

            // A name ending in .rtf in any case is saved as RTF; anything else, including a name
            // without an extension, is saved as plain text.
            if (filePath != "" && ext == ".RTF")
                SaveRichFile(filePath);
            else
            if (filePath != "")
                SaveOtherFile(filePath);

            //ensure valid file, update UI title with file name
            if (filePath != "")
                this.SetTitle(saveFile.FileName);
            this.richTextBox1.Focus();
        }

        private void SaveRichFile(string path)
        {
            TextRange range = new TextRange(richTextBox1.Document.ContentStart,
                richTextBox1.Document.ContentEnd);
            // FileMode.Create creates the file or truncates an existing one, so no tail of a
            // longer old file is left behind.
            System.IO.FileStream fStream = new System.IO.FileStream(path, System.IO.FileMode.Create);
            // The range spans the whole document, so all text and formatting go into the RTF
            // output.
            range.Save(fStream, DataFormats.Rtf);
            fStream.Close();
        }

        private void SaveOtherFile(string path)
        {
            // This StreamWriter constructor overwrites an existing file and writes UTF-8.
            System.IO.StreamWriter writer = new System.IO.StreamWriter(path);
            TextRange range = new TextRange(richTextBox1.Document.ContentStart,
                richTextBox1.Document.ContentEnd);
            // Only the characters of the range are written, so fonts, colors and alignment are
            // lost in plain-text files.
            writer.Write(range.Text);
            writer.Close();
            richTextBox1.Focus();
        }

        /// <summary>
        /// For example, "notes.txt" gives the title "GlassNotes - notes.txt"; ResetTitle restores
        /// the bare "GlassNotes".
        /// </summary>
        private void SetTitle(string newTitle)
        {
            Window.Title = "GlassNotes - " + newTitle;
        }

        private void ResetTitle()
        {
            Window.Title = "GlassNotes";
        }

        private void mnuSaveAs(object sender, RoutedEventArgs e)
        {
            this.ShowSaveDialog();
            this.richTextBox1.Focus();
        }

        private void label1_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // DragMove throws InvalidOperationException unless the left mouse button is down,
                // so other presses are ignored instead of crashing.
                DragMove();
            }
            catch (InvalidOperationException) { }
        }

        private void FontSizeCombo_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // The cast requires the selected item to be a ComboBoxItem; its Content is passed
            // unchanged as the font size value for the selection.
            System.Windows.Controls.ComboBoxItem selectedItem = (System.Windows.Controls.ComboBoxItem)FontSizeCombo.SelectedItem;

            richTextBox1.Selection.ApplyPropertyValue(System.Windows.Controls.Control.FontSizeProperty, selectedItem.Content);
            richTextBox1.Focus();
        }

        private void ColorButton_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.ColorDialog colorPicker = new System.Windows.Forms.ColorDialog();
            System.Windows.Forms.DialogResult result = colorPicker.ShowDialog();

            // Cancelling leaves the selection as it was, though focus still returns to the editor.
            if (result == System.Windows.Forms.DialogResult.OK)   // Test result.
            {
                // The dialog returns a System.Drawing color, a different type from the WPF Color
                // used here, so the four channels are copied across one by one.
                byte a = colorPicker.Color.A;
                byte r = colorPicker.Color.R;
                byte g = colorPicker.Color.G;
                byte b = colorPicker.Color.B;

                Color mediaColor = Color.FromArgb(a, r, g, b);

                // Create a default brush.
                SolidColorBrush brush = new SolidColorBrush(mediaColor);

                // Only the selected text is recolored; the rest of the document keeps its
                // foreground.
                richTextBox1.Selection.ApplyPropertyValue(System.Windows.Controls.Control.ForegroundProperty, brush);
            }

            richTextBox1.Focus();
        }

        private void ChangeSelectedTextColor(byte a, byte r, byte g, byte b)
        {
            // Create a span over the selection.
            Span colorSpan = new Span(richTextBox1.Selection.Start,
                richTextBox1.Selection.End);
            Color newColor = Color.FromArgb(a, r, g, b);
            // Create a default brush.
            SolidColorBrush brush = new SolidColorBrush(newColor);
            // Set the foreground color to the default color.
            colorSpan.Foreground = brush;
        }

        private void LeftAlign_Click(object sender, RoutedEventArgs e)
        {
            // Alignment belongs to paragraphs, so every paragraph touched by the selection is
            // aligned, not just the selected characters.
            System.Windows.Documents.EditingCommands.AlignLeft.Execute(null, this.richTextBox1);
            this.richTextBox1.Focus();
        }

        private void Font_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FontDialog fontPicker = new System.Windows.Forms.FontDialog();
            System.Windows.Forms.DialogResult result = fontPicker.ShowDialog();

            // Only OK applies the choice. For example, a 12-point font becomes 12 * 96 / 72 = 16
            // device-independent pixels.
            if (result == System.Windows.Forms.DialogResult.OK)   // Test result.
            {
                //font family is not a string, but subsequent calls are so conversion is needed.
                richTextBox1.Selection.ApplyPropertyValue(System.Windows.Controls.Control.FontFamilyProperty, fontPicker.Font.Name);

                //Font Size, from points to device-independent pixels (96 to the inch, 72 points)
                richTextBox1.Selection.ApplyPropertyValue(System.Windows.Controls.Control.FontSizeProperty, fontPicker.Font.SizeInPoints * 96.0 / 72.0);

                //Bold Test
                if (fontPicker.Font.Bold)
                {
                    // Bold is set in both directions, so picking a non-bold font clears earlier
                    // bold on the selection.
                    richTextBox1.Selection.ApplyPropertyValue(System.Windows.Controls.Control.FontWeightProperty, FontWeights.Bold);
                }
                else
                {
                    richTextBox1.Selection.ApplyPropertyValue(System.Windows.Controls.Control.FontWeightProperty, FontWeights.Normal);
                }

                //Italic Test
                if (fontPicker.Font.Italic)
                {
                    // Italic is likewise set both ways, so a non-italic choice resets the
                    // selection to normal style.
                    richTextBox1.Selection.ApplyPropertyValue(System.Windows.Controls.Control.FontStyleProperty, FontStyles.Italic);
                }
                else
                {
                    richTextBox1.Selection.ApplyPropertyValue(System.Windows.Controls.Control.FontStyleProperty, FontStyles.Normal);
                }

                //Regular Test
                if (fontPicker.Font.Style.ToString() == "Regular")
                {
                    // Style prints "Regular" only when none of its style flags are set, and the
                    // selection is then given normal style.
                    richTextBox1.Selection.ApplyPropertyValue(System.Windows.Controls.Control.FontStyleProperty, FontStyles.Normal);
                }
            }

            richTextBox1.Focus();
        }

        private void Center_Click(object sender, RoutedEventArgs e)
        {
            // As with left alignment, this centers every paragraph the selection touches.
            System.Windows.Documents.EditingCommands.AlignCenter.Execute(null, this.richTextBox1);
            this.richTextBox1.Focus();
        }

        private void Right_Click(object sender, RoutedEventArgs e)
        {
            // As with left alignment, this right-aligns every paragraph the selection touches.
            System.Windows.Documents.EditingCommands.AlignRight.Execute(null, this.richTextBox1);
            this.richTextBox1.Focus();
        }

        #endregion
    }
}
