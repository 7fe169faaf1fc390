/*
 * Keeps two append-only XML logs, errors.xml and sqlCommands.xml, in the folder given by
 * IO.AppPath(), and shows either one in a grid where selected entries can be deleted. A new file
 * holds only a declaration and an empty root named after the log. Each append seeks back over the
 * closing root tag, writes one entry and then writes the closing tag again. ShowLog loads a file
 * into a DataSet, and its button saves the edited table back or deletes the file. File errors are
 * shown in an error dialog, not thrown.
 */
using System;
using System.Data;
using System.IO;
using System.Security;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

namespace Once.Lib
{
    public static class Log
    {
        /// <summary>
        /// Public and static, so changing it moves every later read and write of both logs.
        /// </summary>
        public static string dir = IO.AppPath();

        /// <summary>
        /// Written into each entry's Type element as the member's name.
        /// </summary>
        public enum ErrorType
        {
            Info,
            Warning,
            Terminal
        };

        /// <summary>
        /// The member names double as file names and as root element names: ShowLog reads dir +
        /// name + .xml, and the DataSet takes the same name.
        /// </summary>
        public enum LogType
        {
            errors,
            sqlCommands
        };

        private static void CreateLogFiles()
        {
            // Only missing files are created, so existing entries are never overwritten here.
            if (!File.Exists(dir + "errors.xml")) CreateLogFile("errors");
            if (!File.Exists(dir + "sqlCommands.xml")) CreateLogFile("sqlCommands");
        }

        private static void CreateLogFile(string name)
        {
            try
            {
                if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);
                FileStream fsLog = File.Create(dir + name + ".xml");

                // The file ends with the closing root tag and no newline after it; the fixed seek
                // offsets in the Append methods count back over exactly that tag.
                Byte[] bytesLog = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" standalone=\"yes\"?>\r\n<" + name + ">\r\n</" + name + ">");

                fsLog.Write(bytesLog, 0, bytesLog.GetLength(0));
                fsLog.Flush();
                fsLog.Close();
            }
            catch (Exception e)
            {
                DisplayMessages.Error(e.Message + " -- " + e.Source);
            }
        }

        public static void AppendError(ErrorType type, long number, string description, string source, string trace, long userId)
        {
            CreateLogFiles();

            try
            {
                // OpenWrite keeps the existing content, so the write below overwrites from the
                // seek position onward and extends the file.
                FileStream fsLog = File.OpenWrite(dir + "\\errors.xml");
                // Description, source and trace go through SecurityElement.Escape, so characters
                // such as < and & in them do not break the XML.
                Byte[] bytesLog = Encoding.UTF8.GetBytes("<Error>\r\n<Date>" + DateTime.Now.ToString() +
                                "</Date>\r\n<Type>" + type.ToString() +
                                "</Type>\r\n<Number>" + number.ToString() +
                                "</Number>\r\n<Description>" + SecurityElement.Escape(description) +
                                "</Description>\r\n<Source>" + SecurityElement.Escape(source) +
                                "</Source>\r\n<Trace>" + SecurityElement.Escape(trace) +
                                "</Trace>\r\n<UserID>" + userId.ToString() + "</UserID>\r\n</Error>\r\n</errors>");

                // Nine bytes is the length of </errors>, so the new Error element starts where the
                // closing tag was, and the bytes written end with that tag again.
                fsLog.Seek(-1 * 9, SeekOrigin.End);
                fsLog.Write(bytesLog, 0, bytesLog.GetLength(0));
                fsLog.Flush();
                fsLog.Close();
            }
            catch (Exception e) { DisplayMessages.Error(e.Message + " -- " + e.Source); }
        }

        public static void AppendSqlCommand(string sqlCommand, long recordsAffected, long userID)
        {
            CreateLogFiles();

            try
            {
                FileStream fsLog = File.OpenWrite(dir + "\\sqlCommands.xml");
                Byte[] bytesLog = Encoding.UTF8.GetBytes("<SqlCommand>\r\n<Date>" + DateTime.Now.ToString() +
                                  "</Date>\r\n<Command>" + SecurityElement.Escape(sqlCommand) +
                                  "</Command>\r\n<RecordsAffected>" + recordsAffected.ToString() +
                                  "</RecordsAffected>\r\n<UserID>" + userID.ToString() + "</UserID>\r\n</SqlCommand>\r\n</sqlCommands>");
                // Fourteen bytes is the length of </sqlCommands>: the same step back over the
                // closing tag as in AppendError.
                fsLog.Seek(-1 * 14, SeekOrigin.End);
                fsLog.Write(bytesLog, 0, bytesLog.GetLength(0));
                fsLog.Flush();
                fsLog.Close();
            }
            catch (Exception e) { DisplayMessages.Error(e.Message + " -- " + e.Source); }
        }

        public static void ShowLog(LogType logType)
        {
            // A log that was never written, or was emptied and deleted, opens empty.
            CreateLogFiles();

            Form frm = new Form();
            frm.Size = new Size(792, 490);
            frm.StartPosition = FormStartPosition.CenterScreen;
            frm.Text = "Log " + Once.Lib.Properties.Resources.FrmLogHasta + DateTime.Now.ToString();

            DataGridView grd = new DataGridView();
            grd.Location = new Point(10, 10);
            grd.Size = new Size(762, 415);
            grd.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            grd.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            grd.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grd.Name = "grd";
            grd.AllowUserToAddRows = false;
            grd.ReadOnly = true;

            String tableName = "";
            switch (logType)
            {
                case LogType.errors:
                    tableName = "Error";
                    break;
                case LogType.sqlCommands:
                    tableName = "SqlCommand";
                    break;
                default: break;
            }

            // The DataSet is named after the log type, and b1_Click uses that name to rebuild the
            // file name. ReadXml creates one table for each repeated element, Error or SqlCommand;
            // a log with no entries gets an empty table, so the grid and b1_Click have one.
            DataSet ds = new DataSet(logType.ToString());
            ds.ReadXml(dir + logType.ToString() + ".xml");
            if (ds.Tables[tableName] == null) ds.Tables.Add(tableName);
            grd.DataSource = ds.Tables[tableName];
            frm.Controls.Add(grd);

            Button b1 = new Button();
            b1.Size = new Size(104, 24);
            b1.Location = new Point(667, 427);
            // The handler is static and shared by every log form; it reaches the grid of its own
            // form through the button that was clicked.
            b1.Click +=new EventHandler(b1_Click);
            
            b1.Text = Once.Lib.Properties.Resources.FrmLogB1;
            b1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            frm.Controls.Add(b1);

            frm.Show();
        }

        static void b1_Click(object sender, EventArgs e)
        {
            // Finds the grid by the Name given in ShowLog, so that name and this key must stay the
            // same.
            DataGridView grd = (DataGridView)((Button)sender).FindForm().Controls["grd"];

            foreach (DataGridViewRow r in grd.SelectedRows)
            {
                // The row is deleted in the DataTable behind the grid, which takes it off the grid
                // too; Mono's grid, unlike .NET's, leaves the table as it is on Rows.Remove.
                ((DataRowView)r.DataBoundItem).Delete();
            }
            // This is the DataTable that ShowLog bound; its DataSet name gives the file to
            // rewrite.
            DataTable dtb = (DataTable)grd.DataSource;

            // When no rows remain, the file is deleted instead of written; CreateLogFiles makes a
            // new empty one on the next append or ShowLog.
            if (grd.Rows.Count != 0)
                dtb.DataSet.WriteXml(dir + dtb.DataSet.DataSetName + ".xml");
            else
                File.Delete(dir + dtb.DataSet.DataSetName + ".xml");
        }
    }
}
