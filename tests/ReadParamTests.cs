/*
 * Checks how clsReadParam parses PARAM.DAT in the constructor: which sections and keys are read,
 * how the values are split, completed and built into connection strings, and which error numbers
 * result. A missing file gives -1 with every text empty. A database entry without a path gives -2,
 * but reading still goes on.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace X3000_ControlCenterCommon.Tests
{
    public class ReadParamTests
    {
        [Fact]
        public void ReadParam_ReadsWantedSections()
        {
            using (var dir = new TempFolder())
            {
                // The sample holds a REM line and an unread section [ANDERES] with a second PW
                // key. The expected password proves that keys outside the wanted sections are
                // ignored.
                File.WriteAllLines(dir.Path + "\\PARAM.DAT", new[]
                {
                    "[SYSTEM]",
                    "REM Kassenserver",
                    "PRSTART=C:\\x3000",
                    "PW=geheim",
                    "[SQL]",
                    "SQLSERVER=SRV01",
                    "SQLDATENBANK=KASSA;G:\\daten;H:\\daten",
                    "SQLDATENBANKOFF=KASSAOFF;C:\\offline",
                    "SQLDATENBANKEXTERN=EXTERN;E:\\extern",
                    "EXTERNAR=1",
                    "[ANDERES]",
                    "PW=falsch",
                    "[FISKAL]",
                    "LaenderCode=at",
                    "DevicePath=E:\\fiskal",
                });

                var param = new clsReadParam(dir.Path + "\\PARAM.DAT");

                Assert.Equal(0, param.ErrorNumber);
                // A trailing backslash is added to PRSTART.
                Assert.Equal("C:\\x3000\\", param.PRSTART);
                Assert.Equal("geheim", param.SystemPasswort);
                Assert.Equal("SRV01", param.ServerName);
                // SQLDATENBANK is split on ';' into database name, server path and client path.
                Assert.Equal("KASSA", param.DatabaseName);
                Assert.Equal("G:\\daten", param.DataPath_Server);
                Assert.Equal("H:\\daten", param.DataPath_Client);
                Assert.Equal("Server Name=SRV01;Database Name=KASSA;", param.ConnectionString);
                Assert.Equal("C:\\offline", param.DataPathOFF);
                // The offline connection uses this machine's name as server instead of SQLSERVER.
                Assert.Equal("Server Name=" + Environment.MachineName + ";Database Name=KASSAOFF;", param.ConnectionStringOFF);
                Assert.Equal("E:\\extern", param.DataPathEX_Client);
                Assert.Equal("Server Name=SRV01;Database Name=EXTERN;", param.ConnectionStringEX);
                // EXTERNAR=1 makes the external database name a prefix with a trailing dot; with
                // no matching key for BD, that value stays empty.
                Assert.Equal("EXTERN.", param.DB_NameEX_AR);
                Assert.Equal(string.Empty, param.DB_NameEX_BD);
                // The country code is upper-cased and the device path is cut down to its drive
                // letter.
                Assert.Equal("AT", param.FiskalLaenderCode);
                Assert.Equal("E", param.FiskalDevicePath);
            }
        }

        [Fact]
        public void ReadParam_MissingFile_GivesMinus1AndEmptyTexts()
        {
            // The file lies in a folder that does not exist.
            var param = new clsReadParam(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + "\\PARAM.DAT");

            Assert.Equal(-1, param.ErrorNumber);
            // Every string property is the empty string, not null, after a failed read.
            Assert.All(typeof(clsReadParam).GetProperties().Where(p => p.PropertyType == typeof(string)),
                p => Assert.Equal(string.Empty, p.GetValue(param)));
        }

        [Fact]
        public void ReadParam_DatabaseWithoutPath_GivesMinus2AndReadsOn()
        {
            using (var dir = new TempFolder())
            {
                // Database entries without ';' and a path.
                File.WriteAllLines(dir.Path + "\\PARAM.DAT", new[]
                {
                    "[SQL]",
                    "SQLDATENBANK=KASSA",
                    "SQLDATENBANKOFF=KASSAOFF",
                });

                var param = new clsReadParam(dir.Path + "\\PARAM.DAT");

                // Error -2 does not stop the read: the name is still set, its connection string
                // stays empty, and the next key is read.
                Assert.Equal(-2, param.ErrorNumber);
                Assert.Equal("KASSA", param.DatabaseName);
                Assert.Equal(string.Empty, param.ConnectionString);
                Assert.Equal("KASSAOFF", param.DatabaseNameOFF);
            }
        }
    }
}
