/*
 * Wraps SSH.NET SFTP operations for a remote server. Each constructor builds one set of connection
 * settings from a password, a private key file or private key text, and stores it in _connInfo.
 * Every operation then opens its own SftpClient from those settings, connects, does its work and
 * disconnects, so no connection stays open between calls. Failures never leave the methods.
 * Transfers and deletes return the exception message, and the checks return false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Data;
using System.Security.Policy;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices.WindowsRuntime;
using Renci.SshNet;
using Renci.SshNet.Sftp;
using System.Security.Cryptography.X509Certificates;

namespace DorraTra
{
    public class DVSFTPClient
    {
        /// <summary>
        /// Set once by whichever constructor runs and only read afterwards, so one instance can
        /// serve any number of calls.
        /// </summary>
        private Renci.SshNet.ConnectionInfo _connInfo;

        public DVSFTPClient(string host, int port, string username, string password)
        {
            // A zero or negative port falls back to 22, the standard SSH port. For example,
            // passing 0 connects on 22.
            if (port <= 0) port = 22;

            var authenticationMethods = new List<AuthenticationMethod>();
            authenticationMethods.Add(new PasswordAuthenticationMethod(username, password));
            _connInfo = new Renci.SshNet.ConnectionInfo(host, port, username, authenticationMethods.ToArray());
        }

        public DVSFTPClient(string host, int port, string username, string privatekeyFile, string keyFilePassPhrase= "")
        {
            if (port <= 0) port = 22;

            // PrivateKeyFile loads the key here, so a wrong path or passphrase throws from this
            // constructor rather than from a later operation.
            var keyFiles = new[] { new PrivateKeyFile(privatekeyFile, keyFilePassPhrase) };
            var authenticationMethods = new List<AuthenticationMethod>();
            authenticationMethods.Add(new PrivateKeyAuthenticationMethod(username, keyFiles));
            _connInfo = new Renci.SshNet.ConnectionInfo(host, port, username, authenticationMethods.ToArray());
        }

        /// <summary>
        /// The bool only sets this overload apart from the password overload, which has the same
        /// string parameters. Its value is not read.
        /// </summary>
        public DVSFTPClient(string host, int port, string username, bool IsKey, string privateKey, string passPhrase = "")
        {
            if (port <= 0) port = 22;

            // The key text is turned into UTF-8 bytes and parsed while the stream is open. Once
            // PrivateKeyFile holds the key, the stream can be disposed.
            using (var keyStream = new MemoryStream(Encoding.UTF8.GetBytes(privateKey)))
            {
                var keyFiles = new[] { new PrivateKeyFile(keyStream, passPhrase) };
                var authenticationMethods = new List<AuthenticationMethod>();
                authenticationMethods.Add(new PrivateKeyAuthenticationMethod(username, keyFiles));
                _connInfo = new Renci.SshNet.ConnectionInfo(host, port, username, authenticationMethods.ToArray());
            }
        }

        /// <summary>
        /// Returns an empty string on success and otherwise the exception message. A missing source
        /// file, a refused login and a remote write error all come back this way.
        /// </summary>
        public string UploadFile(string sourceFile,string serverFile)
        {
            try
            {
                using (var client = new SftpClient(_connInfo))
                {
                    client.Connect();

                    // The 1 MB buffer sets the read chunk size. FileShare.Read lets other readers
                    // open the file during the upload.
                    using (var fileStream = new FileStream(sourceFile, FileMode.Open, FileAccess.Read, FileShare.Read, 1024 * 1024))
                    {
                        // A null callback means no progress is reported.
                        client.UploadFile(fileStream, serverFile, null);
                    }

                    client.Disconnect();
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        private void UpdateProgresBar(ulong uploaded)
        {
        }

        public string DownloadFile(string serverFile, string localFile)
        {
            try
            {
                using (var client = new SftpClient(_connInfo))
                {
                    client.Connect();

                    // FileMode.Create makes or truncates the local file before the transfer. If
                    // the download then fails, an empty or partial file stays behind.
                    using (var fileStream = new FileStream(localFile, FileMode.Create, FileAccess.Write, FileShare.Read, 1024 * 1024))
                    {
                        client.DownloadFile(serverFile, fileStream, null);
                    }

                    client.Disconnect();
                }

                return string.Empty;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        public string DeleteFile(string serverFile)
        {
            try
            {
                using (var client = new SftpClient(_connInfo))
                {
                    client.Connect();

                    client.DeleteFile(serverFile);

                    client.Disconnect();
                }

                return string.Empty;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Connection errors also yield false, so false does not tell a missing path apart from an
        /// unreachable server.
        /// </summary>
        public bool FileExists(string path)
        {
            bool found = false;
            try
            {
                using (var client = new SftpClient(_connInfo))
                {
                    client.Connect();

                    found = client.Exists(path);

                    client.Disconnect();
                }
                return found;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// True only if the path can be entered, its listing has at least one entry and Exists
        /// confirms it. Any exception gives false.
        /// </summary>
        public bool IsListableDirectory(string path)
        {
            bool found = false;
            try
            {
                using (var client = new SftpClient(_connInfo))
                {
                    client.Connect();

                    string defaultSFTPPath = client.WorkingDirectory;

                    client.ChangeDirectory(path);
                    // The listing uses the working directory the server reports after the change,
                    // not the path string as passed.
                    defaultSFTPPath = client.WorkingDirectory;
                    var files = client.ListDirectory(defaultSFTPPath);
                    // Indexing the first entry throws on an empty listing, and the catch turns
                    // that into false.
                    var files1 = files.ToList()[0];
                    found = client.Exists(path);

                    found = client.Exists(path);

                    found = client.Exists(path);

                    found = client.Exists(path);

                    found = client.Exists(path);

                    client.Disconnect();
                }
                return found;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
