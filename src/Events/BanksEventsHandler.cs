/*
 * Delegate signatures for practice and bank notifications: opening practices, remote requests at a
 * point, bank changes and clears, deletion by bank and practice IDs, and saving practices or
 * drills.
 */
using System.Drawing;
using QuabeLix.DrawTools.Draw;
namespace QuabeLix.Practices.Events {
    public delegate void OpenPracticeHandler(SeanceEntrainement se);
    public delegate bool OpenPractFilePathHandler(QuabeLix.DrawTools.Draw.SeanceEntrainement se, int total, int left);
    public delegate void RemoteRequestHandler(Point pt, bool copySurf);
    public delegate void BankChangedHandler();
    public delegate void BankClearHandler();
    public delegate void PractDeletedHandler(long IDBank, long IDPract);
    public delegate void SavePracticeHandler();
    public delegate void SaveDrillHandler();
}
