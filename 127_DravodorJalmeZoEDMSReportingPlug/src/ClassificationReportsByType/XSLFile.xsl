<?xml version="1.0" encoding="utf-8"?>
<!-- The classification report's template (ClassificationReportsByType attaches it to a new report and turns the report's XML with it
     into the page it shows): the report's XML (FieldSetting.Report: its ReportData rows, Months and Total) as a table, one row a group or
     record with its number, name and documents' count (a group's row in bold), then the total. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-8" indent="yes" />
  <xsl:template match="/Report">
    <html>
      <body>
        <p><xsl:value-of select="Months/@firstPeriod" /> - <xsl:value-of select="Months/@secondPeriod" /></p>
        <table border="1">
          <xsl:for-each select="ReportData">
            <tr>
              <td><xsl:value-of select="@number" /></td>
              <xsl:choose>
                <xsl:when test="@isBold = 'true'">
                  <td><b><xsl:value-of select="@displayName" /></b></td>
                  <td><b><xsl:value-of select="@value" /></b></td>
                </xsl:when>
                <xsl:otherwise>
                  <td><xsl:value-of select="@displayName" /></td>
                  <td><xsl:value-of select="@value" /></td>
                </xsl:otherwise>
              </xsl:choose>
            </tr>
          </xsl:for-each>
          <tr>
            <td />
            <td><b><xsl:value-of select="Total/@groupID" /></b></td>
            <td><b><xsl:value-of select="Total/@totalCount" /></b></td>
          </tr>
        </table>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
