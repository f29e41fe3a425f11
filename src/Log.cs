using System;
using System.IO;


namespace MsgViewer
{
    /// <summary>
    /// This class provides the methods for :
    /// 1.Writing messages into the saving log file.
    /// 2.Writing error messages into the error log file.
    /// </summary>

    public class Log
    {
        /// <summary>
        /// Log parameterless constructor.
        /// </summary>

        public Log()
        {
        }

        /// <summary>
        /// Method to Write normal log report.
        /// </summary>
        /// <param name="strMessage"></param>
        /// <returns>bool</returns>


        public static bool WriteLog(string strMessage)
        {
            try
            {
                // The log file lives on the Desktop under TalsaTix/PRODUCTNAMEDIR. FileMode.Append
                // does not create missing directories, so the write fails and false is returned
                // until that folder exists.
                string tmpFileName = Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "/TalsaTix/"
                                     + Constants.PRODUCTNAMEDIR + "/" + "SavingLog.txt";
                Stream objStream = new FileStream(tmpFileName, FileMode.Append, FileAccess.Write);

                StreamWriter objStreamWriter = new StreamWriter(objStream);

                objStreamWriter.WriteLine(strMessage);
                objStreamWriter.Close();
                objStream.Close();

                return true;
            }
            catch (Exception)
            {
                // Logging failures are swallowed on purpose so that callers never need a try
                // around a log call.
                return false;
            }
        }

        /// <summary>
        /// Method to Write Error Log Report.
        /// </summary>
        /// <param name="strMessage"></param>
        /// <returns>bool</returns>

        public static bool WriteErrorLog(string strMessage)
        {
            try
            {
                string tmpFileName = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                // The file name repeats the product directory name, giving
                // .../PSTAddExtractor/PSTAddExtractorErrorLog.txt.
                tmpFileName = tmpFileName + "/TalsaTix/" + Constants.PRODUCTNAMEDIR + "/" +  Constants.PRODUCTNAMEDIR 
                    + "ErrorLog.txt";
                Stream objStream = new FileStream(tmpFileName, FileMode.Append, FileAccess.Write);

                StreamWriter objStreamWriter = new StreamWriter(objStream);


                // Each line is prefixed with the local time in the current culture's default
                // format.
                objStreamWriter.WriteLine(DateTime.Now.ToString()+ " " + strMessage);
                objStreamWriter.Close();
                objStream.Close();

                return true;
            }
            catch (Exception)
            {
                return false;
            }

        }
    }
}
