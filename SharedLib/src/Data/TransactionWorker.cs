/*
 * Thin pass-through to the IDbWorker given at construction: Open, Save and Close forward
 * unchanged, with Open's read-only flag false by default.
 */
namespace SharedLib.Data
{
    public class TransactionWorker
    {
        private readonly IDbWorker dbWorker;

        public TransactionWorker(IDbWorker dbWorker)
        {
            this.dbWorker = dbWorker;
        }

        public void Open(bool isTransactionReadonly = false)
        {
            dbWorker.Open(isTransactionReadonly);
        }

        public void Save()
        {
            dbWorker.Save();
        }

        public void Close()
        {
            dbWorker.Close();
        }
    }
}
