<?xml version="1.0" encoding="utf-8"?>
<!-- The links table: one row per link of a movie, under the movie's id. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" indent="yes"/>
  <xsl:template match="/">
    <NewDataSet>
      <xsl:for-each select="movies/movie/links/link">
        <links>
          <id><xsl:value-of select="../../id"/></id>
          <url><xsl:value-of select="url"/></url>
          <description><xsl:value-of select="description"/></description>
        </links>
      </xsl:for-each>
    </NewDataSet>
  </xsl:template>
</xsl:stylesheet>
