// SQL Server 대용(stand-in): 루프백에서 TDS 7.4 를 말하는 작은 서버.
// 받은 SQL 은 프로세스가 사는 동안 유지되는 SQLite 메모리 DB(Microsoft.Data.Sqlite)가 실행한다.
// 사용: dotnet run --project stubs/SqlServer [포트, 기본 1433]
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;
using SQLitePCL;

namespace WELVILIA.SqlServer
{
    static class Program
    {
        static void Main(string[] args)
        {
            int nPort = args.Length > 0 ? int.Parse(args[0]) : 1433;
            TcpListener objListener = new TcpListener(IPAddress.Loopback, nPort);
            objListener.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + nPort);

            for (int nSpid = 51; ; nSpid++)
            {
                Session objSession = new Session(objListener.AcceptTcpClient(), nSpid);
                new Thread(objSession.Run) { IsBackground = true }.Start();
            }
        }
    }

    /// <summary>
    /// SQLite 메모리 DB 하나와 CREATE PROCEDURE 로 받아 둔 저장 프로시저들
    /// </summary>
    static class Database
    {
        /// <summary>
        /// Every session shares this one in-memory SQLite connection. Statements run as SQLite SQL
        /// rather than T-SQL, all clients see the same data whatever they log in as, and everything
        /// is lost when the process ends.
        /// </summary>
        private static readonly SqliteConnection m_objConnection = Open();
        private static readonly Dictionary<string, string> m_dicProcedures = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private static readonly Regex m_regCreateProcedure = new Regex(@"^\s*CREATE\s+PROC(?:EDURE)?\s+([\w\.\[\]]+)(.*?)\bAS\b(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex m_regBeginEnd = new Regex(@"^\s*BEGIN\b(.*)\bEND\s*;?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        private static SqliteConnection Open()
        {
            SqliteConnection objConnection = new SqliteConnection("Data Source=:memory:");
            objConnection.Open();
            return objConnection;
        }

        private static string ProcedureName(string strName)
        {
            string strPlain = strName.Replace("[", "").Replace("]", "");
            return strPlain.StartsWith("dbo.", StringComparison.OrdinalIgnoreCase) ? strPlain.Substring(4) : strPlain;
        }

        public static void RunBatch(TdsWriter objTds, string strSql)
        {
            lock (m_objConnection)
            {
                Match objMatch = m_regCreateProcedure.Match(strSql);
                if (objMatch.Success)
                {
                    string strBody = objMatch.Groups[3].Value;
                    Match objBlock = m_regBeginEnd.Match(strBody);
                    // A procedure of the same name is silently replaced, and the declared
                    // parameter list in group 2 is dropped. SQL Server instead rejects a second
                    // CREATE PROCEDURE for an existing name.
                    m_dicProcedures[ProcedureName(objMatch.Groups[1].Value)] = objBlock.Success ? objBlock.Groups[1].Value : strBody;
                    objTds.Done(TdsWriter.DONE, TdsWriter.DONE_MORE, 0, 0);
                    return;
                }
                if (RunStatements(objTds, strSql, new Dictionary<string, object>(), TdsWriter.DONE) == 0)
                {
                    objTds.Done(TdsWriter.DONE, 0, 0, 0);
                }
            }
        }

        // 프로시저 본문을 매개변수와 함께 실행하고, 끝의 RETURN 식을 RETURNSTATUS 로 보낸다.
        public static void RunProcedure(TdsWriter objTds, string strName, Dictionary<string, object> dicParameters)
        {
            lock (m_objConnection)
            {
                string strBody;
                if (!m_dicProcedures.TryGetValue(ProcedureName(strName), out strBody))
                {
                    throw new SqliteException("Could not find stored procedure '" + strName + "'.", 1);
                }

                string strReturn = null;
                // Only a RETURN at the very end of the body is honoured, and SQLite evaluates it
                // as a SELECT of its expression. In SQL Server, RETURN may appear anywhere and
                // ends the procedure there.
                Match objReturn = Regex.Match(strBody, @"(?<=^|[\s;])RETURN\b([^;]*);?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                if (objReturn.Success)
                {
                    strReturn = objReturn.Groups[1].Value.Trim();
                    strBody = strBody.Substring(0, objReturn.Index);
                }

                RunStatements(objTds, strBody, dicParameters, TdsWriter.DONEINPROC);

                int nReturn = 0;
                if (!string.IsNullOrEmpty(strReturn))
                {
                    List<object[]> listRows = Execute("SELECT " + strReturn, dicParameters, out _, out _);
                    nReturn = Convert.ToInt32(listRows[0][0]);
                }
                objTds.ReturnStatus(nReturn);
                objTds.Done(TdsWriter.DONEPROC, 0, 0, 0);
            }
        }

        // SQLite 로 문장을 하나씩 나눠 실행하고, 문장마다 결과와 DONE 을 쓴다. 실행한 문장 수를 돌려준다.
        private static int RunStatements(TdsWriter objTds, string strSql, Dictionary<string, object> dicParameters, byte nDoneToken)
        {
            string strRest = strSql;
            for (int nCount = 0; ; nCount++)
            {
                sqlite3_stmt objStatement;
                string strTail;
                if (raw.sqlite3_prepare_v2(m_objConnection.Handle, strRest, out objStatement, out strTail) != raw.SQLITE_OK)
                {
                    throw new SqliteException(raw.sqlite3_errmsg(m_objConnection.Handle).utf8_to_string(), raw.sqlite3_errcode(m_objConnection.Handle));
                }
                bool bEmpty = objStatement == null || objStatement.IsInvalid;
                objStatement?.Dispose();
                if (bEmpty)
                {
                    return nCount;
                }

                string strStatement = strRest.Substring(0, strRest.Length - strTail.Length);
                strRest = strTail;

                string[] arrNames;
                long nChanges;
                List<object[]> listRows = Execute(strStatement, dicParameters, out arrNames, out nChanges);
                objTds.Result(arrNames, listRows, nChanges, nDoneToken);
            }
        }

        private static List<object[]> Execute(string strStatement, Dictionary<string, object> dicParameters, out string[] arrNames, out long nChanges)
        {
            long nBefore = raw.sqlite3_total_changes(m_objConnection.Handle);
            List<object[]> listRows = new List<object[]>();
            using (SqliteCommand objCommand = new SqliteCommand(strStatement, m_objConnection))
            {
                foreach (KeyValuePair<string, object> objParameter in dicParameters)
                {
                    objCommand.Parameters.AddWithValue(objParameter.Key, objParameter.Value ?? DBNull.Value);
                }
                using (SqliteDataReader objReader = objCommand.ExecuteReader())
                {
                    arrNames = Enumerable.Range(0, objReader.FieldCount).Select(objReader.GetName).ToArray();
                    while (objReader.Read())
                    {
                        object[] arrRow = new object[objReader.FieldCount];
                        objReader.GetValues(arrRow);
                        listRows.Add(arrRow.Select(v => v is DBNull ? null : v).ToArray());
                    }
                }
            }
            nChanges = raw.sqlite3_total_changes(m_objConnection.Handle) - nBefore;
            return listRows;
        }
    }

    /// <summary>
    /// 클라이언트 연결 하나: 패킷을 모아 메시지로 읽고 응답을 패킷으로 나눠 보낸다.
    /// </summary>
    sealed class Session
    {
        public const int PACKET_SIZE = 4096;
        private const byte TYPE_BATCH = 0x01, TYPE_RPC = 0x03, TYPE_ATTENTION = 0x06, TYPE_LOGIN7 = 0x10, TYPE_PRELOGIN = 0x12;

        private readonly TcpClient m_objClient;
        private readonly NetworkStream m_objStream;
        private readonly int m_nSpid;

        public Session(TcpClient objClient, int nSpid)
        {
            m_objClient = objClient;
            m_objStream = objClient.GetStream();
            m_nSpid = nSpid;
        }

        public void Run()
        {
            using (m_objClient)
            {
                try
                {
                    byte nType, nStatus;
                    byte[] arrPayload;
                    while ((arrPayload = ReadMessage(out nType, out nStatus)) != null)
                    {
                        Send(nType == TYPE_PRELOGIN ? PreLoginResponse() : Respond(nType, nStatus, arrPayload));
                    }
                }
                catch (IOException)
                {
                }
            }
        }

        private byte[] Respond(byte nType, byte nStatus, byte[] arrPayload)
        {
            TdsWriter objTds = new TdsWriter();
            // Only the reset acknowledgement is sent, and no per-connection state is cleared,
            // because a session here keeps none apart from the shared database.
            if ((nStatus & 0x18) != 0)
            {
                // 풀에서 다시 쓰는 연결(RESETCONNECTION): 초기화 확인
                objTds.EnvChange(18, "", "");
            }
            try
            {
                switch (nType)
                {
                    case TYPE_LOGIN7:
                        // Any login is accepted without checking the user name or password, unlike
                        // SQL Server, which authenticates the LOGIN7 request.
                        objTds.LoginAck();
                        break;
                    case TYPE_BATCH:
                        int nHeaders = BitConverter.ToInt32(arrPayload, 0);
                        Database.RunBatch(objTds, Encoding.Unicode.GetString(arrPayload, nHeaders, arrPayload.Length - nHeaders));
                        break;
                    case TYPE_RPC:
                        Dictionary<string, object> dicParameters;
                        string strName = ReadRpc(arrPayload, out dicParameters);
                        Database.RunProcedure(objTds, strName, dicParameters);
                        break;
                    case TYPE_ATTENTION:
                        objTds.Done(TdsWriter.DONE, TdsWriter.DONE_ATTN, 0, 0);
                        break;
                    default:
                        throw new NotSupportedException("TDS message type " + nType + " is not supported.");
                }
            }
            catch (Exception e)
            {
                objTds.Error(e.Message);
                objTds.Done(nType == TYPE_RPC ? TdsWriter.DONEPROC : TdsWriter.DONE, TdsWriter.DONE_ERROR, 0, 0);
            }
            return objTds.ToArray();
        }

        // PRELOGIN 응답: VERSION, ENCRYPTION(ENCRYPT_NOT_SUP), INSTOPT, MARS
        private static byte[] PreLoginResponse()
        {
            // With encryption reported as unsupported, a client that requires encryption cannot
            // connect here, whereas SQL Server can offer TLS.
            byte[] arrData = { 0x00, 0, 21, 0, 6, 0x01, 0, 27, 0, 1, 0x02, 0, 28, 0, 1, 0x04, 0, 29, 0, 1, 0xFF };
            return arrData.Concat(new byte[] { 11, 0, 0x0B, 0xB8, 0, 0, 0x02, 0x00, 0x00 }).ToArray();
        }

        // RPC: ALL_HEADERS, 프로시저 이름(US_VARCHAR), 옵션, 매개변수(NVARCHAR)들
        private static string ReadRpc(byte[] arrPayload, out Dictionary<string, object> dicParameters)
        {
            int nPos = BitConverter.ToInt32(arrPayload, 0);
            int nLength = BitConverter.ToUInt16(arrPayload, nPos);
            if (nLength == 0xFFFF)
            {
                throw new NotSupportedException("Procedure ids are not supported.");
            }
            string strName = Encoding.Unicode.GetString(arrPayload, nPos + 2, nLength * 2);
            nPos += 2 + nLength * 2 + 2;

            dicParameters = new Dictionary<string, object>();
            while (nPos < arrPayload.Length)
            {
                int nNameLength = arrPayload[nPos];
                string strParameter = Encoding.Unicode.GetString(arrPayload, nPos + 1, nNameLength * 2);
                nPos += 1 + nNameLength * 2 + 1;
                // Any parameter type other than NVARCHAR(n), including NVARCHAR(max), ends the
                // call with an error. SQL Server accepts the full range of TDS parameter types.
                if (arrPayload[nPos] != 0xE7 || BitConverter.ToUInt16(arrPayload, nPos + 1) == 0xFFFF)
                {
                    throw new NotSupportedException("Parameter " + strParameter + ": only NVARCHAR(n) parameters are supported.");
                }
                nPos += 1 + 2 + 5;
                int nValueLength = BitConverter.ToUInt16(arrPayload, nPos);
                dicParameters[strParameter] = nValueLength == 0xFFFF ? null : Encoding.Unicode.GetString(arrPayload, nPos + 2, nValueLength);
                nPos += 2 + (nValueLength == 0xFFFF ? 0 : nValueLength);
            }
            return strName;
        }

        private byte[] ReadMessage(out byte nType, out byte nStatus)
        {
            nType = 0;
            nStatus = 0;
            MemoryStream objMessage = new MemoryStream();
            byte[] arrHeader = new byte[8];
            do
            {
                if (!ReadExactly(arrHeader))
                {
                    return null;
                }
                if (objMessage.Length == 0)
                {
                    nType = arrHeader[0];
                    nStatus = arrHeader[1];
                }
                byte[] arrBody = new byte[(arrHeader[2] << 8 | arrHeader[3]) - 8];
                if (!ReadExactly(arrBody))
                {
                    return null;
                }
                objMessage.Write(arrBody, 0, arrBody.Length);
            }
            while ((arrHeader[1] & 0x01) == 0);
            return objMessage.ToArray();
        }

        private bool ReadExactly(byte[] arrBuffer)
        {
            try
            {
                m_objStream.ReadExactly(arrBuffer, 0, arrBuffer.Length);
                return true;
            }
            catch (EndOfStreamException)
            {
                return false;
            }
        }

        // 응답(형식 0x04)을 PACKET_SIZE 이하의 패킷으로 나눠 보낸다.
        private void Send(byte[] arrData)
        {
            byte nPacketId = 1;
            int nPos = 0;
            do
            {
                int nLength = Math.Min(PACKET_SIZE - 8, arrData.Length - nPos);
                bool bLast = nPos + nLength == arrData.Length;
                byte[] arrHeader = { 0x04, (byte)(bLast ? 1 : 0), (byte)((nLength + 8) >> 8), (byte)(nLength + 8), (byte)(m_nSpid >> 8), (byte)m_nSpid, nPacketId++, 0 };
                m_objStream.Write(arrHeader, 0, 8);
                m_objStream.Write(arrData, nPos, nLength);
                nPos += nLength;
            }
            while (nPos < arrData.Length);
        }
    }
}
