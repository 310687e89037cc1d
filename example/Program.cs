// Plays the Outlook add-in's part: it reads a mail saved as text (From:, To:, Cc: and Subject:
// header lines, a blank line, then the body), fills the mail item from it and shows the capture
// form. Like Outlook, it keeps running while a window of the library is open.
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using OutlookCommon;

static class Program {
    [STAThread]
    static void Main(string[] args) {
        if (args.Length != 2) {
            Console.Error.WriteLine("usage: Example.exe MAIL-FILE YOUR-ADDRESS");
            Environment.Exit(2);
        }
        var mail = new ActivityCaptureMailItem { CurrentUserMAPIName = args[1] };
        var lines = File.ReadAllLines(args[0]);
        var blank = Array.IndexOf(lines, "");
        foreach (var line in lines.Take(blank < 0 ? lines.Length : blank)) {
            var colon = line.IndexOf(':');
            var value = line.Substring(colon + 1).Trim();
            var addresses = value.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries).Select(a => a.Trim());
            switch (line.Substring(0, colon).Trim().ToLowerInvariant()) {
                case "from": mail.From = value; break;
                case "to": mail.To.AddRange(addresses); break;
                case "cc": mail.CarbonCopy.AddRange(addresses); break;
                case "subject": mail.Subject = value; break;
            }
        }
        mail.Body = blank < 0 ? "" : string.Join(Environment.NewLine, lines.Skip(blank + 1));

        Application.EnableVisualStyles();
        var form = new ActivityCaptureForm();
        form.SetMailItem(mail);
        form.Show();
        // The record opens in a browser window after the capture form closes, so the program
        // ends only when no window of the library is left.
        var context = new ApplicationContext();
        var timer = new Timer { Interval = 1000, Enabled = true };
        timer.Tick += (sender, e) => { if (Application.OpenForms.Count == 0) context.ExitThread(); };
        Application.Run(context);
    }
}
