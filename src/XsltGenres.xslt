<?xml version="1.0" encoding="utf-8"?>
<!-- The genres table: one row per genre of a movie, under the movie's id. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" indent="yes"/>
  <xsl:template match="/">
    <NewDataSet>
      <xsl:for-each select="movies/movie/genres/genre">
        <genres>
          <id><xsl:value-of select="../../id"/></id>
          <genre><xsl:value-of select="."/></genre>
        </genres>
      </xsl:for-each>
    </NewDataSet>
  </xsl:template>
</xsl:stylesheet>
