/*
 * Builds a real fulldata1.db in a per-test temporary folder, imports chapter tables through
 * TableImporter, and reads the rows back over a separate connection. The other tests write
 * encrypted files and strings and check that AES4ALL and AesString give back the original bytes or
 * text. The schema has to be created before any import, and Dispose has to restore the working
 * folder and release SQLite's pooled handles before the folder can be deleted.
 */
using iClass.Data;
using iClass.Lib;
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Xunit;

// The content the program reads: fulldata1.db made from the shipped schema and filled by
// TableImporter, and content files in the documented AES format.
public class ContentTests : IDisposable
{
    /// <summary>
    /// Format "N" gives 32 hex digits with no hyphens, and xUnit builds a new instance for each
    /// test, so every test gets a fresh folder.
    /// </summary>
    private readonly string folder = Path.Combine(Path.GetTempPath(), "content-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// Captured before any test changes the working directory, so Dispose can put it back.
    /// </summary>
    private readonly string previousDirectory = Environment.CurrentDirectory;

    public ContentTests()
    {
        Directory.CreateDirectory(folder);
    }

    public void Dispose()
    {
        Environment.CurrentDirectory = previousDirectory;
        // Pooled connections can keep fulldata1.db open, so they are cleared first to keep the
        // recursive delete from failing on a held file.
        SQLiteConnection.ClearAllPools();
        Directory.Delete(folder, true);
    }

    /// <summary>
    /// Columns added by name are string columns, so the integers in each row are stored as their
    /// text form. Each row must give six values in the order listed.
    /// </summary>
    private static DataTable Chapters(params object[][] rows)
    {
        var table = new DataTable();
        foreach (string column in new[] { "ChapterID", "SubjectStandardID", "ChapterImagePath", "ChapterNumber", "ChapterName", "IsActive" })
        {
            table.Columns.Add(column);
        }
        foreach (object[] row in rows)
        {
            table.Rows.Add(row);
        }
        return table;
    }

    [Fact]
    public void ImportedChaptersArriveAndASameKeyReplacesTheOldRow()
    {
        // The program imports into fulldata1.db in its working folder.
        Environment.CurrentDirectory = folder;
        using (var connection = new SQLiteConnection("Data Source=" + Path.Combine(folder, "fulldata1.db")))
        {
            connection.Open();
            // The schema script is read from the test binaries' folder, not the working folder,
            // and runs as a single command.
            new SQLiteCommand(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "fulldata1.sql")), connection).ExecuteNonQuery();
        }

        var importer = new TableImporter();
        importer.ImportSQLiteTable("ChapterMaster", Chapters(new object[] { 1, 343, "", "01", "Numbers", 1 }, new object[] { 2, 343, "", "02", "Shapes", 1 }));
        Assert.Equal("1 Numbers;2 Shapes;", ChapterRows());
        // ChapterID 2 is sent again with a new name. The expected string shows row 2 replaced and
        // row 1 untouched, so there are still two rows.
        importer.ImportSQLiteTable("ChapterMaster", Chapters(new object[] { 2, 343, "", "02", "Shapes and Space", 1 }));
        Assert.Equal("1 Numbers;2 Shapes and Space;", ChapterRows());
        // A failed import (here a source without one of the local columns) reaches the caller.
        DataTable withoutIsActive = Chapters(new object[] { 3, 343, "", "03", "Measures", 1 });
        withoutIsActive.Columns.Remove("IsActive");
        Assert.Throws<ArgumentException>(() => importer.ImportSQLiteTable("ChapterMaster", withoutIsActive));
    }

    /// <summary>
    /// Opens its own connection on each call, so it sees only what the importer has already
    /// written. For example it returns "1 Numbers;2 Shapes;" ordered by ChapterID.
    /// </summary>
    private string ChapterRows()
    {
        using (var connection = new SQLiteConnection("Data Source=" + Path.Combine(folder, "fulldata1.db")))
        {
            connection.Open();
            var rows = new StringBuilder();
            using (SQLiteDataReader reader = new SQLiteCommand("Select ChapterID, ChapterName From ChapterMaster Order By ChapterID", connection).ExecuteReader())
            {
                while (reader.Read())
                {
                    rows.Append(reader.GetInt64(0)).Append(' ').Append(reader.GetString(1)).Append(';');
                }
            }
            return rows.ToString();
        }
    }

    /// <summary>
    /// Writes a file of the random IV followed by the ciphertext. The key is the SHA-256 of the
    /// UTF-8 password, which gives 32 bytes for AES-256, and .NET's Aes defaults to CBC with PKCS7
    /// padding.
    /// </summary>
    private string Encrypted(byte[] content)
    {
        string file = Path.Combine(folder, Guid.NewGuid().ToString("N"));
        using (Aes aes = Aes.Create())
        using (SHA256 sha = SHA256.Create())
        {
            aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(iClass.Key.License.EncryptionPassword));
            aes.GenerateIV();
            using (ICryptoTransform encryptor = aes.CreateEncryptor())
            {
                byte[] cipher = encryptor.TransformFinalBlock(content, 0, content.Length);
                // The IV comes first, so a reader takes the first 16 bytes as the IV and the rest
                // as ciphertext.
                File.WriteAllBytes(file, aes.IV.Concat(cipher).ToArray());
            }
        }
        return file;
    }

    [Fact]
    public void ContentFilesDecryptToTheirBytes()
    {
        // 1000 is not a multiple of the 16-byte block, so padding is exercised: the cipher is 1008
        // bytes and the file is 1024.
        byte[] content = new byte[1000];
        // The fixed seed gives the same content on every run.
        new Random(7).NextBytes(content);
        string file = Encrypted(content);
        var aes = new AES4ALL();

        // Board-work images are decrypted in memory, videos to a temporary file.
        Assert.Equal(content, aes.DecryptMemStream(new[] { file }).ToArray());
        string video = Path.Combine(folder, "1.mp4");
        // The source and destination arrays are paired by position.
        aes.DecryptFile(new[] { file }, new[] { video });
        Assert.Equal(content, File.ReadAllBytes(video));
    }

    [Fact]
    public void AnEncryptedStringDecryptsBack()
    {
        byte[] key = Enumerable.Range(1, 32).Select(i => (byte)i).ToArray();
        byte[] iv = new byte[16];
        // Encrypt returns Base64 text and Decrypt takes bytes, so the test decodes it first. The
        // non-ASCII characters check that the text encoding survives the round trip.
        string cipher = AesString.Encrypt("Standard 6 ગણિત", key, iv);
        Assert.Equal("Standard 6 ગણિત", AesString.Decrypt(Convert.FromBase64String(cipher), key, iv));
    }

    [Fact]
    public void AFileNotInTheContentFormatGivesNull()
    {
        string plain = Path.Combine(folder, "plain.png");
        File.WriteAllBytes(plain, Encoding.ASCII.GetBytes("not encrypted content, just some plain bytes"));
        var aes = new AES4ALL();
        // Both a file not in the IV-plus-cipher format and a path that does not exist are expected
        // to give null rather than an exception.
        Assert.Null(aes.DecryptMemStream(new[] { plain }));
        Assert.Null(aes.DecryptMemStream(new[] { Path.Combine(folder, "missing.png") }));
    }
}
