/*
 * Holds the gate reply: latest client and asset versions, notice settings, school address and
 * year, and the market, CDN, CS and terms links. The base parser calls AssembleData only when res
 * is 0 or absent, and AssembleData hands each top-level section it finds to that section's private
 * parser. A missing section leaves its fields at null or 0. Inside a present section every key is
 * read directly with the indexer, so each key listed in that parser is required.
 */
using UnityEngine;

using System;
using System.Collections;
using System.Collections.Generic;

namespace HTTP
{
    //클라이언트 최신버전
    //클라이언트 Asset 버전정보 
    //공지사항(url, type, content)
    //학교정보(address, year)
    //연동서버 정보(마켓 정보, CDN정보, CS정보, 약관 정보)
    public class WDResponseGateOpen : WDResponseBase
    {
        private string m_ClientLatestVersion;
        private string m_ClientAssetVersion;

        private string m_NoticeUrl;
        private int m_NoticeType;
        private int m_NoticeUseYn;
        private string m_NoticeContent;
        private string m_NoticePlatform;

        private string m_SchoolAddress;
        /// <summary>
        /// Kept as a string, the same type that the SchoolYear property of the school requests
        /// takes.
        /// </summary>
        private string m_SchoolYear;

        private string m_LinkMarket;
        private string m_LinkCDN;
        private string m_Cs;

        private string m_AgreementTextUrl;
        private string m_TermsTextUrl;
        private string m_TermsUrl;
        
        public string ClientLatestVersion { get { return m_ClientLatestVersion; } }
        public string ClientAssetVersion { get { return m_ClientAssetVersion; } }

        //공지 URL
        public string NoticeUrl { get { return m_NoticeUrl; } }

        //공지타입
        //0 : 없음
        //1 : 일반팝업
        //2 : 강제팝업
        public int NoticeType { get { return m_NoticeType; } }
        public int NoticeUseYn { get { return m_NoticeUseYn; } }
        public string NoticeContent { get { return m_NoticeContent; } }
        public string NoticePlatform { get { return m_NoticePlatform; } }
        public string SchoolAddress { get { return m_SchoolAddress; } }
        public string SchoolYear { get { return m_SchoolYear; } }

        //스토어를 열경우 이동할 URL
        public string LinkMarket { get { return m_LinkMarket; } }

        //에셋번들을 사용하는 경우 CDN서버 URL
        public string LinkCDN { get { return m_LinkCDN; } }

        //CS URL
        public string CS { get { return m_Cs; } }

        //약관 텍스트 URL
        public string AgreementTextUrl { get { return m_AgreementTextUrl; } }

        //약관 동의화면 약관 URL
        public string TermsTextUrl { get { return m_TermsTextUrl; } }

        //약관 URL
        public string TermsUrl { get { return m_TermsUrl; } }
        public WDResponseGateOpen()
        {
        }

        // typed이후 응답 결과 데이터
        public override void AssembleData(IDictionary<string, object> root)
        {
            //client
            if (root.ContainsKey("client"))
            {
                // The as-cast gives null when the section is not a dictionary, and ParsingClient
                // then indexes it, so the section must be an object.
                ParsingClient(root["client"] as IDictionary<string, object>);
            }

            //notice
            if (root.ContainsKey("notice"))
            {
                ParsingNotice(root["notice"] as IDictionary<string, object>);
            }

            //school
            if (root.ContainsKey("school"))
            {
                ParsingSchool(root["school"] as IDictionary<string, object>);
            }

            //link
            if (root.ContainsKey("link"))
            {
                ParsingLink(root["link"] as IDictionary<string, object>);
            }
        }

        //client
        private void ParsingClient(IDictionary<string, object> root)
        {
            // Must match the server key lastestVersion exactly as written, or the version is not
            // read.
            m_ClientLatestVersion = root["lastestVersion"].ToString();
            m_ClientAssetVersion = root["assetVersion"].ToString();
        }

        //notice(url, type, content)
        private void ParsingNotice(IDictionary<string, object> root)
        {
            m_NoticeUrl = root["url"].ToString();
            // type and useYn go through Convert.ToInt32, so numeric strings and any integral
            // number type are accepted; non-numeric text throws FormatException.
            m_NoticeType = System.Convert.ToInt32(root["type"]);
            m_NoticeUseYn = System.Convert.ToInt32(root["useYn"]);
            m_NoticeContent = root["content"].ToString();
            m_NoticePlatform = root["platform"].ToString();
        }

        //school(address, year)
        private void ParsingSchool(IDictionary<string, object> root)
        {
            // Both addr and year are required once the school section exists; ToString turns a
            // numeric year into its text, so the number 3 becomes "3".
            m_SchoolAddress = root["addr"].ToString();
            m_SchoolYear = root["year"].ToString();
        }

        //link(market, cdn, cs, terms)
        private void ParsingLink(IDictionary<string, object> root)
        {
            // All six link keys must be present; if one is missing, the indexer throws part-way,
            // so with cs missing, market and cdn are already set while the rest stay null.
            m_LinkMarket = root["market"].ToString();
            m_LinkCDN = root["cdn"].ToString();
            m_Cs = root["cs"].ToString();
            m_AgreementTextUrl = root["agreementTextUrl"].ToString();
            m_TermsTextUrl = root["termsTextUrl"].ToString();
            m_TermsUrl = root["termsUrl"].ToString();
        }
    }
}
