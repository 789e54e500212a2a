// Stand-in for the operator's web host: writes the update list page, the server page and the
// files they name into a folder, which `python3 -m http.server` then serves. The records are
// encoded the way the launcher's MJCryptor.dDecrypt and MJBinaryReader read them, with the
// separator and checksums taken from the same calls the launcher makes.
using System;
using System.Collections.Generic;
using System.IO;
using CyleDor.MJFileInfo;
using CyleDor.MJIO;
using ICSharpCode.SharpZipLib.Zip;

public static class Pages
{
    public const string VERSION = "1.0.0.0";

    /// <summary>
    /// Writes the pages for a host at baseUrl ("http://127.0.0.1:18080/") into folder, with
    /// gameProgram copied under the names of the files the list names.
    /// </summary>
    public static void Write(string folder, string baseUrl, string gameProgram)
    {
        Directory.CreateDirectory(folder);
        File.WriteAllText(Path.Combine(folder, "list1.html"), Page("ClientUpdate", List(baseUrl, ListCrc(baseUrl + "list1.html"))));
        File.WriteAllText(Path.Combine(folder, "server1.html"), Page("placeholder-server-info", Server(baseUrl, ServerCrc(baseUrl + "server1.html"))));
        foreach (MJFileInfo file in new MJFileInfo[] { new MJL1Launcher(), new MJConnector(), new MJFastPing() })
            File.Copy(gameProgram, Path.Combine(folder, file.getFileName()), true);
        using (ZipOutputStream zip = new ZipOutputStream(File.Create(Path.Combine(folder, new MJConnectorTmp().getFileName()))))
        {
            zip.PutNextEntry(new ZipEntry(new MJConnector().getFileName()));
            byte[] data = File.ReadAllBytes(gameProgram);
            zip.Write(data, 0, data.Length);
        }
    }

    public static string Page(string id, string text)
    {
        return string.Format("<html><body><div id=\"{0}\">{1}</div></body></html>", id, text);
    }

    public static string ListCrc(string url)
    {
        return MJCryptor.toHashString(MJCryptor.uEncryptL(url));
    }

    public static string ServerCrc(string url)
    {
        return MJCryptor.toHashString(MJCryptor.uEncryptS(url));
    }

    /// <summary>
    /// An update list naming the connector, the FastPing tool and the launcher on the host; a null
    /// crc leaves the checksum record out.
    /// </summary>
    public static string List(string baseUrl, string crc)
    {
        Record r = new Record();
        r.Str(0, baseUrl + new MJConnector().getFileName()).Str(1, VERSION);
        r.Str(2, baseUrl + new MJFastPing().getFileName()).Str(3, VERSION);
        r.Str(4, baseUrl + new MJL1Launcher().getFileName()).Str(5, VERSION);
        if (crc != null)
            r.Str(6, crc);
        return Encode(r.ToArray());
    }

    /// <summary>
    /// A server record with its notice, the patch download and three servers on this machine.
    /// </summary>
    public static string Server(string baseUrl, string crc)
    {
        Record r = new Record();
        r.Str(0, "Stand-in server").Str(1, "The stand-in server is open.");
        r.Tag(2).Int(unchecked((int)0xFFFFD700));
        r.Str(3, "Tahoma").Tag(4).Float(10f);
        r.Str(5, baseUrl + new MJConnectorTmp().getFileName());
        for (int port = 7001; port <= 7003; port++)
            r.Str(6, "127.0.0.1").Int(port);
        if (crc != null)
            r.Str(7, crc);
        return Encode(r.ToArray());
    }

    /// <summary>
    /// Hex bytes joined by the launcher's separator: two key bytes, the data xor the key, then the
    /// other two key bytes.
    /// </summary>
    public static string Encode(byte[] data)
    {
        byte[] key = { 0x5a, 0x13, 0xc4, 0x7e };
        List<string> hex = new List<string> { key[0].ToString("x2"), key[1].ToString("x2") };
        for (int i = 0; i < data.Length; i++)
            hex.Add(((byte)(data[i] ^ key[i % key.Length])).ToString("x2"));
        hex.Add(key[2].ToString("x2"));
        hex.Add(key[3].ToString("x2"));
        string separator = (string)MgYacbOS8RbDcC1k8W.JANqXSj5kGVKTgvkQ0.mr8t8IfNZo(xdAcI4GUnGE67BOe22.IRZ3A4mnTXuKqhRAET.In1tfXcpNL(5572), 59613);
        return string.Join(separator, hex);
    }

    public class Record
    {
        private readonly MemoryStream stream = new MemoryStream();

        public Record Tag(byte tag)
        {
            stream.WriteByte(tag);
            return this;
        }

        public Record Int(int value)
        {
            stream.Write(BitConverter.GetBytes(value), 0, 4);
            return this;
        }

        public Record Float(float value)
        {
            stream.Write(BitConverter.GetBytes(value), 0, 4);
            return this;
        }

        public Record Str(byte tag, string value)
        {
            byte[] text = System.Text.Encoding.UTF8.GetBytes(value);
            Tag(tag).Int(text.Length);
            stream.Write(text, 0, text.Length);
            return this;
        }

        public byte[] ToArray()
        {
            return stream.ToArray();
        }
    }

    /// <summary>
    /// webhost HOST_FOLDER BASE_URL GAME_PROGRAM [GAME_FOLDER]: writes the host's pages and files,
    /// and puts the game client and the file checker into the game folder.
    /// </summary>
    private static void Main(string[] args)
    {
        Write(args[0], args[1], args[2]);
        if (args.Length > 3)
            Game(args[3], args[2]);
    }

    /// <summary>
    /// Puts the game client and the file checker into the game folder.
    /// </summary>
    public static void Game(string folder, string gameProgram)
    {
        Directory.CreateDirectory(folder);
        File.Copy(gameProgram, Path.Combine(folder, new MJLinbin().getFileName()), true);
        File.Copy(gameProgram, Path.Combine(folder, FileUtil.FILE_CHECKER_FILE_NAME), true);
    }
}
