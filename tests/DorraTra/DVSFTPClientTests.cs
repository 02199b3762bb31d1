/*
 * Runs each public call of DVSFTPClient against the sshd that SshdFixture starts, then checks the
 * result directly on disk. Because each test reads or writes remote paths with File calls, the
 * server's paths must also be paths on this machine. Every test instance writes its own local
 * source file, and each remote name is a new GUID, so tests in the "sshd" collection never touch
 * each other's files. The transfer and delete calls signal success by returning an empty string.
 */
using System;
using System.IO;
using DorraTra;
using Xunit;

namespace Enterprise.Tests.DorraTra
{
    /// <summary>
    /// Runs DVSFTPClient's public calls against the real sshd of <see cref="SshdFixture"/>.
    /// </summary>
    [Collection("sshd")]
    public class DVSFTPClientTests
    {
        private readonly SshdFixture _sshd;
        private readonly string _local;

        public DVSFTPClientTests(SshdFixture sshd)
        {
            _sshd = sshd;
            _local = Path.Combine(sshd.Dir, Guid.NewGuid().ToString("N"));
            // The bytes include 0, 200, 255, 10 and 13. Any transfer that handled the data as
            // text, or changed its line endings, would fail the byte comparison.
            File.WriteAllBytes(_local, new byte[] { 0, 1, 2, 200, 255, 10, 13, 42 });
        }

        private DVSFTPClient WithPassword(string password = SshdFixture.Password) =>
            new DVSFTPClient(_sshd.Host, _sshd.Port, SshdFixture.User, password);

        /// <summary>Server path of a new file in the user's writable folder.</summary>
        private string RemoteFile() => Path.Combine(_sshd.Remote, Guid.NewGuid().ToString("N"));

        [Fact]
        public void UploadFile_WithPassword_PutsSameBytesOnServerDisk()
        {
            string remote = RemoteFile();
            // An empty string means the upload worked. A failure returns a non-empty message
            // instead, as WrongPassword_ReturnsErrorInsteadOfThrowing shows.
            Assert.Equal("", WithPassword().UploadFile(_local, remote));
            Assert.Equal(File.ReadAllBytes(_local), File.ReadAllBytes(remote));
        }

        [Fact]
        public void UploadFile_WithKeyFile_PutsSameBytesOnServerDisk()
        {
            string remote = RemoteFile();
            var client = new DVSFTPClient(_sshd.Host, _sshd.Port, SshdFixture.User, _sshd.KeyFile, "");
            Assert.Equal("", client.UploadFile(_local, remote));
            Assert.Equal(File.ReadAllBytes(_local), File.ReadAllBytes(remote));
        }

        [Fact]
        public void UploadFile_WithInMemoryKey_PutsSameBytesOnServerDisk()
        {
            string remote = RemoteFile();
            // Passes the key file's contents rather than its path.
            var client = new DVSFTPClient(_sshd.Host, _sshd.Port, SshdFixture.User, true, File.ReadAllText(_sshd.KeyFile));
            Assert.Equal("", client.UploadFile(_local, remote));
            Assert.Equal(File.ReadAllBytes(_local), File.ReadAllBytes(remote));
        }

        [Fact]
        public void DownloadFile_WritesServerBytesLocally()
        {
            string remote = RemoteFile();
            File.WriteAllBytes(remote, new byte[] { 9, 8, 7, 0, 255 });
            string local = _local + ".down";
            Assert.Equal("", WithPassword().DownloadFile(remote, local));
            Assert.Equal(File.ReadAllBytes(remote), File.ReadAllBytes(local));
        }

        [Fact]
        public void DeleteFile_RemovesFileFromServerDisk()
        {
            string remote = RemoteFile();
            File.WriteAllBytes(remote, new byte[] { 1 });
            Assert.Equal("", WithPassword().DeleteFile(remote));
            Assert.False(File.Exists(remote));
        }

        [Fact]
        public void FileExists_TellsPresentFromMissing()
        {
            string remote = RemoteFile();
            File.WriteAllBytes(remote, new byte[] { 1 });
            Assert.True(WithPassword().FileExists(remote));
            Assert.False(WithPassword().FileExists(remote + ".missing"));
        }

        [Fact]
        public void IsListableDirectory_IsTrueForListableFolderAndFalseForMissingOne()
        {
            // A file is written first, so the folder being listed is not empty.
            File.WriteAllBytes(RemoteFile(), new byte[] { 1 });
            Assert.True(WithPassword().IsListableDirectory(_sshd.Remote));
            Assert.False(WithPassword().IsListableDirectory(_sshd.Remote + "/missing"));
        }

        [Fact]
        public void WrongPassword_ReturnsErrorInsteadOfThrowing()
        {
            var client = WithPassword("wrong");
            Assert.NotEqual("", client.UploadFile(_local, RemoteFile()));
            // With the wrong password, FileExists gives false even for a folder that exists. A
            // failed login therefore reads as absence, not as an exception.
            Assert.False(client.FileExists(_sshd.Remote));
        }
    }
}
