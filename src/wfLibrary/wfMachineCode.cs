/*
 * Builds a text identifier for the computer from the model of a disk drive and the serial number
 * of the baseboard, both read through WMI, joined around a fixed literal separator. Each reader
 * takes the first instance with a non-null value. It then uppercases the text and strips spaces
 * and a list of generic words and interface tokens, leaving the more specific characters. A
 * failure in either WMI query is swallowed and leaves that part empty, so the combined code is
 * still returned with only the other part and the separator.
 */
using System;
using System.Management;

namespace CyveZo.wfLibrary
{
    /// <summary>
    /// 机器识别码(wfMachineCode)
    /// </summary>
    public class wfMachineCode
    {
        /// <summary>
        /// 硬盘型号(wfMachineCode.GetHardDiskId)
        /// </summary>
        /// <returns>硬盘的型号,如果没有则为空白值</returns>
        private string GetHardDiskId()
        {
            // Stays empty if the query fails or if no drive reports a model.
            string strHardDiskId = "";
            try
            {
                ManagementClass objHardDiskClass = new ManagementClass("Win32_DiskDrive");
                ManagementObjectCollection moc_HardDisks = objHardDiskClass.GetInstances();
                // Stops at the first drive whose Model is set, so on machines with several drives
                // the result depends on the order in which WMI returns them.
                foreach (ManagementObject objHardDisk in moc_HardDisks)
                {
                    if (objHardDisk.Properties["Model"].Value != null)

                    {
                        strHardDiskId = strHardDiskId + objHardDisk.Properties["Model"].Value.ToString();
                        break;
                    }

                }
                moc_HardDisks.Dispose();
                objHardDiskClass.Dispose();
            }
            catch
            { }
            if (strHardDiskId != null)
            {
                if (strHardDiskId.Length > 0)
                {
                    // Uppercasing first lets the removals below match whatever case the driver
                    // reports. Each Replace runs on the text left by the previous one and removes
                    // every occurrence of its token. Example: "XY12 ATA Device" becomes
                    // "XY12ATADEVICE", then removing "ATA" and then "DEVICE" leaves "XY12".
                    strHardDiskId = strHardDiskId.ToUpper();
                    strHardDiskId = strHardDiskId.Replace(" ", "");
                    strHardDiskId = strHardDiskId.Replace("-", "");
                    strHardDiskId = strHardDiskId.Replace("ATA", "");
                    strHardDiskId = strHardDiskId.Replace("ATA33", "");
                    strHardDiskId = strHardDiskId.Replace("ATA66", "");
                    strHardDiskId = strHardDiskId.Replace("ATA100", "");
                    strHardDiskId = strHardDiskId.Replace("ATA133", "");
                    strHardDiskId = strHardDiskId.Replace("ATA166", "");
                    strHardDiskId = strHardDiskId.Replace("ATA200", "");
                    strHardDiskId = strHardDiskId.Replace("ATA1", "");
                    strHardDiskId = strHardDiskId.Replace("ATA2", "");
                    strHardDiskId = strHardDiskId.Replace("ATA3", "");
                    strHardDiskId = strHardDiskId.Replace("ATA4", "");
                    strHardDiskId = strHardDiskId.Replace("ATA5", "");
                    strHardDiskId = strHardDiskId.Replace("ATA6", "");
                    strHardDiskId = strHardDiskId.Replace("ATA7", "");
                    strHardDiskId = strHardDiskId.Replace("ATA8", "");
                    strHardDiskId = strHardDiskId.Replace("ATA9", "");
                    strHardDiskId = strHardDiskId.Replace("ATA0", "");
                    strHardDiskId = strHardDiskId.Replace("IDE", "");
                    strHardDiskId = strHardDiskId.Replace("DEVICE", "");
                    strHardDiskId = strHardDiskId.Replace("PIO", "");
                    strHardDiskId = strHardDiskId.Replace("PIO1", "");
                    strHardDiskId = strHardDiskId.Replace("PIO2", "");
                    strHardDiskId = strHardDiskId.Replace("PIO3", "");
                    strHardDiskId = strHardDiskId.Replace("PIO4", "");
                    strHardDiskId = strHardDiskId.Replace("PIO5", "");
                    strHardDiskId = strHardDiskId.Replace("PIO6", "");
                    strHardDiskId = strHardDiskId.Replace("PIO7", "");
                    strHardDiskId = strHardDiskId.Replace("PIO8", "");
                    strHardDiskId = strHardDiskId.Replace("PIO9", "");
                    strHardDiskId = strHardDiskId.Replace("PIO0", "");
                    strHardDiskId = strHardDiskId.Replace("MDMA", "");
                    strHardDiskId = strHardDiskId.Replace("UDMA", "");
                    strHardDiskId = strHardDiskId.Replace("ATAPI", "");
                    strHardDiskId = strHardDiskId.Replace("ULTRADMA", "");
                    strHardDiskId = strHardDiskId.Replace("ADVANCED", "");
                    strHardDiskId = strHardDiskId.Replace("TECHNOLOGY", "");
                    strHardDiskId = strHardDiskId.Replace("ATTACHMENT", "");
                    strHardDiskId = strHardDiskId.Replace("HARD", "");
                    strHardDiskId = strHardDiskId.Replace("DISK", "");
                    strHardDiskId = strHardDiskId.Replace("HD", "");
                }
            }
            else
            {
                strHardDiskId = "HardDisk";
            }
            return (strHardDiskId);
        }
        /// <summary>
        /// 主板序列号(wfMachineCode.GetMainBoardId)
        /// </summary>
        /// <returns>主板的序列号,如果没有则为空白值</returns>
        private string GetMainBoardId()
        {
            string strReturn = "";
            try
            {
                // Queries every baseboard instance; WQL class names are not case-sensitive, so
                // this lower-case spelling matches.
                ManagementObjectSearcher searcher1 = new ManagementObjectSearcher("select * from Win32_baseboard");
                foreach (ManagementObject share in searcher1.Get())
                {
                    if (share != null && share["SerialNumber"] != null)
                    {
                        strReturn = strReturn + share["SerialNumber"].ToString();
                        break;
                    }
                }

                searcher1.Dispose();
            }
            catch
            { }
            if (strReturn != null)
            {
                if (strReturn.Length > 0)
                {
                    // Uses the same normalisation as the disk model, but with board words as the
                    // tokens and with hyphens kept. Example: "Board-1234 A" becomes "BOARD-1234A",
                    // then "-1234A" once "BOARD" is removed.
                    strReturn = strReturn.ToUpper();
                    strReturn = strReturn.Replace(" ", "");
                    strReturn = strReturn.Replace("MOTHER", "");
                    strReturn = strReturn.Replace("MAIN", "");
                    strReturn = strReturn.Replace("MASTER", "");
                    strReturn = strReturn.Replace("LEAF", "");
                    strReturn = strReturn.Replace("BOARD", "");
                }
            }
            else
            {
                strReturn = "MainBoard";
            }
            return (strReturn);
        }
        /// <summary>
        /// 获取机器识别码(wfMachineCode._getMachineCode)
        /// </summary>
        /// <returns>计算机的机器识别码</returns>
        public string _getMachineCode()
        {
            // The order is disk part, separator, board part. If both parts are empty the result is
            // the separator alone. Changing the literal or the order changes every machine code
            // produced.
            string strResult = this.GetHardDiskId() + "CyveZo.example" + GetMainBoardId();
            return (strResult);
        }
    }
}
