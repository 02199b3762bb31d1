using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace Enterprise.Tests.DorraTra
{
    /// <summary>
    /// Starts a real OpenSSH server (Debian's openssh-server) on 127.0.0.1 and a free high port for the
    /// tests of the collection, with its own host key, a password user and a user key, and stops it at the end.
    /// </summary>
    public sealed class SshdFixture : IDisposable
    {
        public const string User = "dorrasftp";
        public const string Password = "Dorra-Test-9";

        private readonly Process _sshd;

        public string Host => "127.0.0.1";
        public int Port { get; }
        /// <summary>Temp folder holding the keys, config and log of this run.</summary>
        public string Dir { get; }
        /// <summary>Server folder the SFTP user may write to.</summary>
        public string Remote { get; }
        /// <summary>Unencrypted PEM private key accepted for <see cref="User"/>.</summary>
        public string KeyFile { get; }

        public SshdFixture()
        {
            Dir = Path.Combine(Path.GetTempPath(), "dorrasshd-" + Guid.NewGuid().ToString("N"));
            Remote = Path.Combine(Dir, "remote");
            KeyFile = Path.Combine(Dir, "user_key");
            Directory.CreateDirectory(Remote);
            Directory.CreateDirectory("/run/sshd");

            if (Run("id", "-u " + User) != 0)
            {
                Run("useradd", "-r -M -s /bin/sh " + User);
            }
            Run("sh", "-c \"echo '" + User + ":" + Password + "' | chpasswd\"");
            Run("chown", User + " " + Remote);
            Run("ssh-keygen", "-q -t ed25519 -N \"\" -f " + Path.Combine(Dir, "host_key"));
            Run("ssh-keygen", "-q -t rsa -b 2048 -m PEM -N \"\" -f " + KeyFile);
            File.Copy(KeyFile + ".pub", Path.Combine(Dir, "authorized_keys"));

            Port = FreePort();
            string config = Path.Combine(Dir, "sshd_config");
            File.WriteAllText(config, string.Join("\n",
                "ListenAddress " + Host,
                "HostKey " + Path.Combine(Dir, "host_key"),
                "PidFile " + Path.Combine(Dir, "sshd.pid"),
                "AuthorizedKeysFile " + Path.Combine(Dir, "authorized_keys"),
                "UsePAM no",
                "PasswordAuthentication yes",
                "PubkeyAuthentication yes",
                "StrictModes no",
                "Subsystem sftp internal-sftp", ""));

            _sshd = Process.Start(new ProcessStartInfo("/usr/sbin/sshd",
                "-D -f " + config + " -p " + Port + " -E " + Path.Combine(Dir, "sshd.log")) { UseShellExecute = false });
            for (int i = 0; i < 100 && !_sshd.HasExited; i++)
            {
                try
                {
                    using (new TcpClient(Host, Port)) return;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            throw new InvalidOperationException("sshd did not start: " + File.ReadAllText(Path.Combine(Dir, "sshd.log")));
        }

        /// <summary>Returns a local TCP port that nothing listens on.</summary>
        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static int Run(string file, string args)
        {
            using (var p = Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false }))
            {
                p.WaitForExit();
                return p.ExitCode;
            }
        }

        public void Dispose()
        {
            if (!_sshd.HasExited)
            {
                _sshd.Kill();
                _sshd.WaitForExit();
            }
            Directory.Delete(Dir, true);
        }
    }

    [CollectionDefinition("sshd")]
    public class SshdCollection : ICollectionFixture<SshdFixture>
    {
    }
}
