/*
 * Compares the running program with the latest versions published by the user service and, when it
 * is older, downloads and launches an updater. CheckForUpdatesAsync returns true only when no
 * update is needed. It returns false both after starting an update and when the check fails.
 * Downloads go through FromUserService, which rejects addresses outside the service's scheme, host
 * and port. They also go through DownloadFileWithProgressAsync, which turns WebClient's
 * event-based download into an awaitable task that reports progress.
 */
using App.Localization;
using OrdersManager.DatabaseConnection;
using OrdersManager.Forms.HelperForms;
using OrdersManager.Tools;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace AppStartup
{
    static class UpdateChecker
    {
        public static async Task<bool> CheckForUpdatesAsync()
        {
            var assemblyVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            try
            {
                var rawData = await new AzureUserApi().GetLatestVersions();
                // The reply is four fields separated by "<>": two latest versions, then the two
                // updater addresses. RemoveEmptyEntries drops empty fields, which shifts the later
                // ones. Fewer than four fields throws, and the catch below turns that into a
                // message and false.
                var splitted = rawData.Split(new[] { "<>" }, StringSplitOptions.RemoveEmptyEntries);
                var squirrelVersion = splitted[0];
                var notSquirrelVersion = splitted[1];
                var updater = splitted[2];
                var notSquirrelUpdater = splitted[3];
                // The assembly version and the file version from the executable's version resource
                // are each compared with their own published latest version.
                var fileVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion;
                var assemblyVersionClass = new Version(assemblyVersion);
                var fileVersionClass = new Version(fileVersion);
                var latestSquirrelVersion = new Version(squirrelVersion);
                var latestNotSquirrelVersion = new Version(notSquirrelVersion);
                var differenceInVersionInt = assemblyVersionClass.CompareTo(latestSquirrelVersion);
                var differenceInVersionNotSquirrel = fileVersionClass.CompareTo(latestNotSquirrelVersion);
                if (differenceInVersionInt < 0 || differenceInVersionNotSquirrel < 0)
                {
                    OrdersManager.Forms.HelperForms.DownloadingForm downloadingForm = null;
                    // ShowDialog runs on a separate task, so the dialog has its own message loop
                    // while this method downloads. That task completes only when the dialog
                    // closes.
                    var downloadingFormTask = Task.Run(() =>
                    {
                        downloadingForm = new OrdersManager.Forms.HelperForms.DownloadingForm();
                        downloadingForm.TopMost = true;
                        downloadingForm.ShowDialog();
                    });
                    // Polls every 200 ms until the other task has created the form and its
                    // LoadingBar, because the progress callbacks below dereference them.
                    while (downloadingForm?.LoadingBar == null)
                        await Task.Delay(200);
                    var nameOfLoadedFile = Constants.Temp + "\\" + "Update.exe";
                    // An older assembly version takes priority and uses updater.
                    // notSquirrelUpdater is used only when just the file version is behind.
                    if (differenceInVersionInt < 0)
                    {
                        using (var client = new WebClient())
                        {
                            // Progress values are marshalled to the form's thread. If the dialog
                            // task has already completed, the dialog was closed during the
                            // download, and the process exits at once.
                            await client.DownloadFileWithProgressAsync(FromUserService(updater), nameOfLoadedFile, new System.Progress<int>((int progress) => {
                                Extensions.InvokeOnUiThreadIfRequired(downloadingForm, () => downloadingForm.LoadingBar.Value = progress);
                                if (downloadingFormTask.IsCompleted)
                                    Environment.Exit(0);
                            }));
                        }
                    }
                    else
                    {
                        using (var client = new WebClient())
                        {
                            await client.DownloadFileWithProgressAsync(FromUserService(notSquirrelUpdater), nameOfLoadedFile, new System.Progress<int>((int progress) => {
                                Extensions.InvokeOnUiThreadIfRequired(downloadingForm, () => downloadingForm.LoadingBar.Value = progress);
                                if (downloadingFormTask.IsCompleted)
                                    Environment.Exit(0);
                            }));
                        }
                    }
                    // Closes the dialog before starting the downloaded file, then returns false to
                    // signal that an update was started.
                    Extensions.InvokeOnUiThreadIfRequired(downloadingForm, downloadingForm.Close);
                    Process.Start(nameOfLoadedFile);
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Shows the exception text, which also covers an updater address rejected by
                // FromUserService or a version string that cannot be parsed.
                MessageBox.Show("Nepodařilo se zkontrolovat novou verzi." + ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// The address of an update, which is downloaded and started only when it has the user service's own scheme,
        /// host and port.
        /// </summary>
        private static Uri FromUserService(string address)
        {
            var uri = new Uri(address);
            // Only scheme, host and port are compared, case-insensitively, so any path on the
            // service's address is accepted. A mismatch throws, and the caller's catch reports it.
            if (Uri.Compare(uri, new Uri(StringTable.GetText475()), UriComponents.SchemeAndServer, UriFormat.SafeUnescaped, StringComparison.OrdinalIgnoreCase) != 0)
                throw new WebException("The update is not offered from the user service's address: " + uri.GetLeftPart(UriPartial.Authority));
            return uri;
        }

        /// <summary>
        /// Extension on WebClient that wraps DownloadFileAsync in a task completed from the
        /// DownloadFileCompleted event and forwards percentage progress to the given IProgress.
        /// </summary>
        public static async Task DownloadFileWithProgressAsync(this WebClient webClient, Uri downloadUri, string destinationPath, IProgress<int> progress)
        {
            // The completion source itself is passed as the user token, so both handlers ignore
            // events from any other download on the same client.
            var completionSource = new TaskCompletionSource<object>(downloadUri);
            AsyncCompletedEventHandler completedHandler = (sender, e) =>
            {
                if (e.UserState != completionSource)
                    return;
                // An error takes precedence over cancellation. Awaiting the task then rethrows the
                // error or throws a TaskCanceledException.
                if (e.Error != null)
                {
                    completionSource.TrySetException(e.Error);
                    return;
                }
                if (e.Cancelled)
                {
                    completionSource.TrySetCanceled();
                    return;
                }
                completionSource.TrySetResult(null);
            };
            DownloadProgressChangedEventHandler progressHandler = (sender, e) =>
            {
                if (e.UserState == completionSource)
                    progress.Report(e.ProgressPercentage);
            };
            try
            {
                webClient.DownloadFileCompleted += completedHandler;
                webClient.DownloadProgressChanged += progressHandler;
                webClient.DownloadFileAsync(downloadUri, destinationPath, completionSource);
                await completionSource.Task;
            }
            finally
            {
                // Handlers are removed even when the download fails, so repeated calls on one
                // client do not stack handlers.
                webClient.DownloadFileCompleted -= completedHandler;
                webClient.DownloadProgressChanged -= progressHandler;
            }
        }
    }

}
