/*
 * Looks up this machine's public IP address and location by downloading text from a configured
 * look-up service, and finds a local IPv4 address through DNS. Both public methods report success
 * through a bool. On failure they fill their out values with placeholder strings instead of
 * throwing.
 */
using System;
using System.Text;
using System.Net.NetworkInformation;
using System.Net;
using System.Net.Sockets;

public class IpTool
{
    /// <summary>
    /// 获取外网IP
    /// </summary>
    /// <param name="ip"></param>
    /// <param name="cityDistric"></param>
    /// <param name="datatype"></param>
    /// <returns></returns>
    public static bool GetIPFromIP138(out string ip, out string cityDistric, string datatype = "txt")
    {
        string URL;
        string html;
        System.Net.WebClient myWebClient = new System.Net.WebClient();
        try
        {
            // datatype only picks which configuration key supplies the URL. The parsing below
            // succeeds only for "txt", so any other value ends with false.
            if (datatype == "txt")
            {
                URL = IpLookupUrl("Ip138Url", "http://localhost/ic.asp");
                html = System.Text.Encoding.UTF8.GetString(myWebClient.DownloadData(URL));
            }
            else
            {
                URL = IpLookupUrl("IpLookupUrl", "http://localhost/ip");
                html = System.Text.Encoding.UTF8.GetString(myWebClient.DownloadData(URL));
            }

            // Keeps the text after the last "ip=[" marker and splits it at "来自:". For text ending
            // in ip=[A] 来自:B, ip becomes A and cityDistric becomes B.
            string[] ipArray = html.Split(new string[] { "ip=[" }, StringSplitOptions.RemoveEmptyEntries);
            string ipStr = ipArray[ipArray.Length - 1];
            string ipRegionStr = ipStr;

            string[] ipRegionArray = ipStr.Split(new string[] { "来自:" }, StringSplitOptions.None);
            bool condition1 = datatype == "txt";
            bool condition2 = ipRegionArray.Length == 2;
            if (condition1 && condition2)
            {
                string[] ipuArray = ipRegionArray[0].Split(new string[] { "]" }, StringSplitOptions.RemoveEmptyEntries);
                ip = ipuArray[0];
                cityDistric = ipRegionArray[1];

                return true;
            }
        }
        catch (Exception ex)
        {
        }
        // Reached on any download or parse failure, or on a response without exactly one location
        // marker.
        ip = "0";
        cityDistric = "0";
        return false;
    }

    /// <summary>
    /// The address of an IP look-up service: the [IpTool] key of NorviRen.ini, else this machine.
    /// </summary>
    private static string IpLookupUrl(string key, string onThisMachine)
    {
        string url = BRIRODORDesignAPIProject.BrirodorWorkEnvironment.ReadValueFromIni("IpTool", key);
        return url == "" ? onThisMachine : url;
    }

    /// <summary>
    /// 获取局域网IP
    /// </summary>
    /// <param name="lanIp"></param>
    /// <returns></returns>
    public static bool GetLanIp(out string lanIp)
    {
        try
        {
            IPAddress[] adds = Dns.GetHostAddresses(Dns.GetHostName());
            foreach (IPAddress ip in adds)
            {
                if (ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork && !ip.ToString().Equals("0.0.0.0"))
                {
                    lanIp = ip.ToString();
                    return true;
                }
            }

            lanIp = "0.0.0.0";
        }
        catch (Exception ex)
        {
            lanIp = "0.0.0.0";
            return false;
        }

        return false;
    }
}
