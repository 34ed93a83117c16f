// SQL Server 대용(stand-in): 응답 토큰(MS-TDS)을 쓰는 도우미.
using System.Text;

namespace WELVILIA.SqlServer
{
    sealed class TdsWriter
    {
        public const ushort DONE_MORE = 0x01, DONE_ERROR = 0x02, DONE_COUNT = 0x10, DONE_ATTN = 0x20;
        public const byte DONE = 0xFD, DONEPROC = 0xFE, DONEINPROC = 0xFF;
        private const ushort CMD_SELECT = 0xC1;
        // SQL_Latin1_General_CP1_CI_AS
        private static readonly byte[] m_arrCollation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        private readonly MemoryStream m_objStream = new MemoryStream();
        private readonly BinaryWriter m_objWriter;
        private long m_nLastDone = -1;

        public TdsWriter()
        {
            m_objWriter = new BinaryWriter(m_objStream, Encoding.Unicode);
        }

        // 마지막 DONE 의 MORE 를 지우고 내용을 돌려준다.
        public byte[] ToArray()
        {
            byte[] arrData = m_objStream.ToArray();
            if (m_nLastDone >= 0)
            {
                arrData[m_nLastDone + 1] &= unchecked((byte)~DONE_MORE);
            }
            return arrData;
        }

        private void BVarChar(string strValue)
        {
            m_objWriter.Write((byte)strValue.Length);
            m_objWriter.Write(Encoding.Unicode.GetBytes(strValue));
        }

        // 토큰 + USHORT 길이 + 본문
        private void WithLength(byte nToken, Action objBody)
        {
            m_objWriter.Write(nToken);
            long nStart = m_objStream.Position;
            m_objWriter.Write((ushort)0);
            objBody();
            long nEnd = m_objStream.Position;
            m_objStream.Position = nStart;
            m_objWriter.Write((ushort)(nEnd - nStart - 2));
            m_objStream.Position = nEnd;
        }

        public void EnvChange(byte nType, string strNew, string strOld)
        {
            WithLength(0xE3, () => { m_objWriter.Write(nType); BVarChar(strNew); BVarChar(strOld); });
        }

        public void LoginAck()
        {
            EnvChange(1, "master", "master");
            WithLength(0xE3, () => { m_objWriter.Write((byte)7); m_objWriter.Write((byte)5); m_objWriter.Write(m_arrCollation); m_objWriter.Write((byte)0); });
            EnvChange(4, Session.PACKET_SIZE.ToString(), Session.PACKET_SIZE.ToString());
            WithLength(0xAD, () =>
            {
                m_objWriter.Write((byte)1);
                m_objWriter.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
                BVarChar("Microsoft SQL Server");
                m_objWriter.Write(new byte[] { 11, 0, 0x0B, 0xB8 });
            });
            Done(DONE, 0, 0, 0);
        }

        public void Error(string strMessage)
        {
            WithLength(0xAA, () =>
            {
                m_objWriter.Write(50000);
                m_objWriter.Write((byte)1);
                m_objWriter.Write((byte)16);
                m_objWriter.Write((ushort)strMessage.Length);
                m_objWriter.Write(Encoding.Unicode.GetBytes(strMessage));
                BVarChar("WELVILIA");
                BVarChar("");
                m_objWriter.Write(1);
            });
        }

        public void Done(byte nToken, ushort nStatus, ushort nCommand, long nCount)
        {
            m_nLastDone = m_objStream.Position;
            m_objWriter.Write(nToken);
            m_objWriter.Write(nStatus);
            m_objWriter.Write(nCommand);
            m_objWriter.Write(nCount);
        }

        public void ReturnStatus(int nValue)
        {
            m_objWriter.Write((byte)0x79);
            m_objWriter.Write(nValue);
        }

        // 문장 하나의 결과: 행이 있으면 COLMETADATA 와 ROW, 그리고 DONE(MORE)
        public void Result(string[] arrNames, List<object[]> listRows, long nChanges, byte nDoneToken)
        {
            if (arrNames.Length == 0)
            {
                Done(nDoneToken, (ushort)(DONE_MORE | DONE_COUNT), 0, nChanges);
                return;
            }

            byte[] arrTypes = new byte[arrNames.Length];
            m_objWriter.Write((byte)0x81);
            m_objWriter.Write((ushort)arrNames.Length);
            for (int i = 0; i < arrNames.Length; i++)
            {
                arrTypes[i] = ColumnType(listRows, i);
                m_objWriter.Write(0);
                m_objWriter.Write((ushort)1);
                m_objWriter.Write(arrTypes[i] == 0x7F ? (byte)0x26 : arrTypes[i]);
                switch (arrTypes[i])
                {
                    case 0x26: m_objWriter.Write((byte)4); break;
                    case 0x7F: m_objWriter.Write((byte)8); break;
                    case 0x6D: m_objWriter.Write((byte)8); break;
                    case 0xA5: m_objWriter.Write((ushort)0xFFFF); break;
                    default: m_objWriter.Write((ushort)0xFFFF); m_objWriter.Write(m_arrCollation); break;
                }
                BVarChar(arrNames[i]);
            }

            foreach (object[] arrRow in listRows)
            {
                m_objWriter.Write((byte)0xD1);
                for (int i = 0; i < arrRow.Length; i++)
                {
                    Value(arrTypes[i], arrRow[i]);
                }
            }
            Done(nDoneToken, (ushort)(DONE_MORE | DONE_COUNT), CMD_SELECT, listRows.Count);
        }

        // 컬럼 형식: INT(0x26), BIGINT(0x7F 표시, INTN 8), FLOAT(0x6D), VARBINARY(MAX)(0xA5), NVARCHAR(MAX)(0xE7)
        private static byte ColumnType(List<object[]> listRows, int nColumn)
        {
            // Column types are inferred from the returned values, not from declared types. A
            // column whose values are all null becomes NVARCHAR(MAX), and longs that all fit in
            // int become INT. SQL Server reports each column's declared type.
            IEnumerable<object> listValues = listRows.Select(r => r[nColumn]).Where(v => v != null);
            if (!listValues.Any() || listValues.Any(v => v is string))
            {
                return 0xE7;
            }
            if (listValues.All(v => v is long))
            {
                return listValues.All(v => (long)v >= int.MinValue && (long)v <= int.MaxValue) ? (byte)0x26 : (byte)0x7F;
            }
            if (listValues.All(v => v is long || v is double))
            {
                return 0x6D;
            }
            return listValues.All(v => v is byte[]) ? (byte)0xA5 : (byte)0xE7;
        }

        private void Value(byte nType, object objValue)
        {
            if (nType == 0xE7 || nType == 0xA5)
            {
                // PLP: 전체 길이, 조각 길이와 내용, 끝 표시 0
                if (objValue == null)
                {
                    m_objWriter.Write(ulong.MaxValue);
                    return;
                }
                byte[] arrData = objValue as byte[] ?? Encoding.Unicode.GetBytes(Convert.ToString(objValue, System.Globalization.CultureInfo.InvariantCulture));
                m_objWriter.Write((ulong)arrData.Length);
                if (arrData.Length > 0)
                {
                    m_objWriter.Write(arrData.Length);
                    m_objWriter.Write(arrData);
                }
                m_objWriter.Write(0);
            }
            else if (objValue == null)
            {
                m_objWriter.Write((byte)0);
            }
            else if (nType == 0x26)
            {
                m_objWriter.Write((byte)4);
                m_objWriter.Write((int)(long)objValue);
            }
            else if (nType == 0x7F)
            {
                m_objWriter.Write((byte)8);
                m_objWriter.Write((long)objValue);
            }
            else
            {
                m_objWriter.Write((byte)8);
                m_objWriter.Write(Convert.ToDouble(objValue));
            }
        }
    }
}
